/*
 * Acts as a trigger volume ahead of an enemy car. It switches the car into ITEM or OBSTACLE
 * steering when an item, or an obstacle of type OBSTACLE, enters, and back to NONE when that same
 * object leaves. The emergency states are never overwritten here.
 */
using UnityEngine;

public class AI_Foresight : MonoBehaviour
{
    public AI_Enemy _enemycar;

    Transform _Trans;

    void Start()
    {
        _Trans = this.transform;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("ITEM"))
        {
            if (_enemycar._Enemystatetype != EnemyStateType.EMERGENCY_AVOID && _enemycar._Enemystatetype != EnemyStateType.EMERGENCY_RETURN)
            {
                _enemycar._Enemystatetype = EnemyStateType.ITEM;
                _enemycar._ObjectTrans = col.gameObject.transform;
            }
        }

        if(col.gameObject.CompareTag("Obstacle"))
        {
            // Obstacle-tagged objects of any other ObstacleType are ignored.
            if(col.gameObject.GetComponent<Obstacle>()._Type != ObstacleType.OBSTACLE)
            {
                return;
            }

            if (_enemycar._Enemystatetype != EnemyStateType.EMERGENCY_AVOID && _enemycar._Enemystatetype != EnemyStateType.EMERGENCY_RETURN)
            {
                _enemycar._Enemystatetype = EnemyStateType.OBSTACLE;
                _enemycar._ObjectTrans = col.gameObject.transform;
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("ITEM") || col.gameObject.CompareTag("Obstacle"))
        {
            // The state is cleared only when the leaving collider is the tracked object, so
            // another item leaving does not cancel the current steering.
            if ((_enemycar._Enemystatetype == EnemyStateType.ITEM || _enemycar._Enemystatetype == EnemyStateType.OBSTACLE) && _enemycar._ObjectTrans == col.transform)
            {
                _enemycar._Enemystatetype = EnemyStateType.NONE;
                _Trans.root.gameObject.GetComponent<AI_Enemy>()._ObjectTrans = null;
            }
        }
    }
}
