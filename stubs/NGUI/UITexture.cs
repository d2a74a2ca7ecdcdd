// Stand-in for NGUI's UITexture: a widget drawn from a whole texture (nothing is drawn).
public class UITexture : UIBasicSprite
{
}
