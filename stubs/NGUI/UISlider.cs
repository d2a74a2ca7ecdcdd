// Stand-in for NGUI's UISlider: a progress bar with a thumb.
public class UISlider : UIProgressBar
{
}
