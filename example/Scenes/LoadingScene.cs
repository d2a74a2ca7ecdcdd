// The Loading scene as its scene file holds it: StageLoading with its progress bar and text.
using UnityEngine;

public static class LoadingScene
{
    public static void Build()
    {
        StageLoading loading = new GameObject("Loading").AddComponent<StageLoading>();
        loading.slider = Ui.Add<UISprite>(loading.gameObject, "Slider");
        loading._text = Ui.Add<UILabel>(loading.gameObject, "LoadingText");
    }
}
