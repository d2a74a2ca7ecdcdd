// Stand-in for NGUI's UILabel: a widget showing text in a bitmap font (nothing is drawn; the text is kept).
using UnityEngine;

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    [SerializeField] UIFont mFont;

    public string text
    {
        get { return mText; }
        set { mText = value; }
    }

    public UIFont bitmapFont
    {
        get { return mFont; }
        set { mFont = value; }
    }
}
