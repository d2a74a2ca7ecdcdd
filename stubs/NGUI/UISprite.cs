// Stand-in for NGUI's UISprite: a sprite picked by name from an atlas (nothing is drawn).
using UnityEngine;

public class UISprite : UIBasicSprite
{
    [SerializeField] string mSpriteName = "";

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }
}
