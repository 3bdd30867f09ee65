// Scene 0, loading, laid out as its scene file would be: the bar that follows the background load
// of the menu (scene 1), and the share picture written on first start.
using UnityEngine;
using UnityEngine.UI;

public static class LoadingScene
{
    public static void Build()
    {
        Image bar = Lay.Img("LoadingBar", Lay.Ui("Canvas", null).transform);
        bar.fillAmount = 0f;
        GameObject preload = Lay.Obj("Preload");
        preload.Add<PreloadEscena>(p =>
        {
            p.indiceEscenaLoad = 1;
            p.allowActivation = true;
            p.loadingBar = bar;
            p.shaderVariant = new ShaderVariantCollection();
        });
        preload.Add<PreloadImageShare>(p => p.imagen = new Texture2D(8, 8));
    }
}
