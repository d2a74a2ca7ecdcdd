/*
 * Sets the linked enemy car's passive type to PSY while the player is inside this trigger, and
 * resets it to NONE on exit.
 */
using UnityEngine;

public class CPsy : MonoBehaviour
{
    public AI_Enemy _enemycar;

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            _enemycar.SetPassiveType(AI_Enemy.PassiveType.PSY);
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
