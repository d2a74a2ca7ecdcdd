/*
 * Drives an enemy car along its forward vector and, while its passive type is TERMINATE, slides it
 * sideways toward the player's x position. Collisions destroy one car: itself when the player is
 * invincible, otherwise the player or a struck enemy, after which the homing stops.
 */
using System.Collections;
using UnityEngine;

public class AI_Terminate : AI_Enemy
{
    public override void LateUpdate()
    {
        if (!_gameManagerInstance._IsGamePlaying)
            return;

        if (!_isDrive)
            return;

        // Speed is reset to 2 every frame before acceleration is added, so it never builds up:
        // with acceleration 1 the car moves at 3 × 0.6 = 1.8 units per second, and the cap is 8.
        currentSpeed = 2f;
        maxspeeed = 8f;

        // direction
        temp_direction = _VForward;

        temp_deltaTime = Time.smoothDeltaTime;

        // Past z = 18 the car clears the manager's terminate-car flag and goes back to the pool.
        if (Trans.position.z >= 18f)
        {
            _gameManagerInstance._IsTerminateCar = false;
            MapPoolManager.instance.Remove(gameObject, name);
        }

        currentSpeed += acceleration;
        currentSpeed = Mathf.Min(currentSpeed, maxspeeed);
        Trans.Translate(temp_direction * currentSpeed * 0.6f * temp_deltaTime, Space.World);

        switch (_PType)
        {
            case PassiveType.NONE:
                break;
            case PassiveType.TERMINATE:
                // Homing compares only x, and an exact tie takes the right-moving branch; sideways
                // speed is a quarter of the forward speed.
                if (Trans.position.x > _PlayerCar.position.x)
                {
                    Trans.Translate(Vector3.left * currentSpeed * 0.25f * temp_deltaTime, Space.World);
                }
                else
                {
                    Trans.Translate(Vector3.right * currentSpeed * 0.25f * temp_deltaTime, Space.World);
                }
                break;
        }
    }

    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.CompareTag("MultiCar"))
        {
            _gameManagerInstance.ShowCrushEffedct(col.gameObject.transform);
        }

        if (col.gameObject.CompareTag("Player"))
        {
            if (_gameManagerInstance._IsInvincibility)
            {
                this.gameObject.GetComponent<AI_Enemy>().ChangeState(AI_Base.AISTATE.DESTORY);
            }
            else
            {
                GameCamera.instance.HitShake();
                col.gameObject.GetComponent<AI_Player>().ChangeState(AI_Base.AISTATE.DESTORY);
                // Setting the type to NONE stops the sideways homing in later frames.
                _PType = PassiveType.NONE;
            }
        }

        if (col.gameObject.CompareTag("Enemy"))
        {
            col.gameObject.GetComponent<AI_Enemy>().ChangeState(AI_Base.AISTATE.DESTORY);
            _PType = PassiveType.NONE;
        }
    }

    protected override IEnumerator CheckRender()
    {
        // Forces every renderer on, then ends after one frame.
        for (int i = 0; i < tempRenderers.Length; i++)
        {
            tempRenderers[i].enabled = true;
        }
        yield return null;
    }
}
