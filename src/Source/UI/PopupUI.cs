/*
 * Holds the background object of a popup; PausePopup hides it on resume.
 */
using UnityEngine;

public class PopupUI : MonoBehaviour
{
    public GameObject _BackGround;
}
