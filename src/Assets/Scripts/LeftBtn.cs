/*
 * OnPress only records the button state and counts presses. Update turns that state into the
 * player's steering flags on every frame, and ResetInfo clears them all at once.
 */
using UnityEngine;

// The left steering button: held, it steers the player's car left and burns oil; each press also counts
// toward escaping a slip.
public class LeftBtn : MonoBehaviour
{
    public bool buttonDown;

    void OnPress(bool isPressed)
    {
        buttonDown = isPressed;
        if (isPressed)
        {
            MonoSingleton<GameManager>.instance._PlayerAI.escapeLeft++;
        }
    }

    void Update()
    {
        GameManager gm = MonoSingleton<GameManager>.instance;
        AI_Player player = gm._PlayerAI;

        if (buttonDown)
        {
            player.preLeft = true;
            player.IsLeft = true;
            player.IsClick = true;
            gm._IsMoving = true;
        }
        else if (player.preLeft)
        {
            player.preLeft = false;
            player.IsLeft = false;
            // On release, clicking and moving stay on only while the player's IsRight is still
            // set.
            player.IsClick = player.IsRight;
            gm._IsMoving = player.IsRight;
        }
    }

    /// <summary>
    /// Clears this button's own flag and the shared flags, even when IsRight is set.
    /// </summary>
    public void ResetInfo()
    {
        GameManager gm = MonoSingleton<GameManager>.instance;
        AI_Player player = gm._PlayerAI;

        buttonDown = false;
        player.preLeft = false;
        player.IsLeft = false;
        player.IsClick = false;
        gm._IsMoving = false;
    }
}
