/*
 * Sets the linked enemy car's passive type to STALKER while the player is inside this trigger, and
 * resets it on exit.
 */
using UnityEngine;

public class CStalker : MonoBehaviour
{
    public AI_Enemy _enemycar;

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            _enemycar.SetPassiveType( AI_Enemy.PassiveType.STALKER);
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            _enemycar.SetPassiveType(AI_Enemy.PassiveType.NONE);
        }
    }
}
