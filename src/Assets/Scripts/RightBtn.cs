/*
 * Each frame, Update copies the pressed state into the player AI's right flags and
 * GameManager._IsMoving; preRight makes the release branch run only on the first frame after
 * release, so the left button's flags are left alone otherwise.
 */
using UnityEngine;

// The right steering button: held, it steers the player's car right and burns oil; each press also counts
// toward escaping a slip.
public class RightBtn : MonoBehaviour
{
    public bool buttonDown;

    void OnPress(bool isPressed)
    {
        buttonDown = isPressed;
        if (isPressed)
        {
            MonoSingleton<GameManager>.instance._PlayerAI.escapeRight++;
        }
    }

    void Update()
    {
        GameManager gm = MonoSingleton<GameManager>.instance;
        AI_Player player = gm._PlayerAI;

        if (buttonDown)
        {
            player.preRight = true;
            player.IsRight = true;
            player.IsClick = true;
            gm._IsMoving = true;
        }
        else if (player.preRight)
        {
            player.preRight = false;
            player.IsRight = false;
            // If left is still held, clicking and moving stay true, so releasing right alone
            // doesn't stop the car.
            player.IsClick = player.IsLeft;
            gm._IsMoving = player.IsLeft;
        }
    }

    public void ResetInfo()
    {
        GameManager gm = MonoSingleton<GameManager>.instance;
        AI_Player player = gm._PlayerAI;

        // Clears everything, whether or not left is held.
        buttonDown = false;
        player.preRight = false;
        player.IsRight = false;
        player.IsClick = false;
        gm._IsMoving = false;
    }
}
