/*
 * The scene slab for a layer: its x scale is the thickness that the layout uses as width, and its
 * material is switched to alpha blending.
 */
using UnityEngine;

public class Laba8_LayerVisual : MonoBehaviour
{
    public void SetThickness(float thickness)
    {
        Vector3 scale = transform.localScale;
        scale.x = thickness;
        transform.localScale = scale;
    }

    public void SetColor(Color color)
    {
        // Reading Renderer.material gives this renderer its own material instance, so the colour
        // change does not affect other slabs.
        Material mat = GetComponent<Renderer>().material;
        color.a = 0.4f; // легкая прозрачность
        mat.color = color;

        // Включить прозрачность в URP/HDRP/стандартном пайплайне
        mat.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
        mat.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
        mat.SetInt("_ZWrite", 0);
        mat.DisableKeyword("_ALPHATEST_ON");
        mat.EnableKeyword("_ALPHABLEND_ON");
        mat.DisableKeyword("_ALPHAPREMULTIPLY_ON");
        mat.renderQueue = 3000;
    }
}
