/*
 * One UI row for a layer: it reads thickness and refractive index from two text fields and, when
 * either changes, has the layer manager rebuild the ray.
 */
using UnityEngine;
using TMPro;

public class Laba8_LayerUIElement : MonoBehaviour
{
    public TMP_InputField thicknessInput;
    public TMP_InputField refractiveIndexInput;
    public TextMeshProUGUI nameLayer;
    public Laba8_LayerVisual linkedVisual;

    void Start()
    {
        thicknessInput.onValueChanged.AddListener(OnThicknessChanged);
        refractiveIndexInput.onValueChanged.AddListener(OnRefractiveIndexChanged);
    }
    public float Thickness
    {
        get
        {
            // Parsed with the current culture's number format; empty or unparsable text falls back
            // to 1, and the refractive index falls back to 1.5.
            if (float.TryParse(thicknessInput.text, out float value))
                return value;
            return 1f;
        }
    }

    public float RefractiveIndex
    {
        get
        {
            if (float.TryParse(refractiveIndexInput.text, out float value)) return value;
            return 1.5f;
        }
    }

    public void SetLayerTitle(int index)
    {
        nameLayer.text = $"Среда {index + 2}";
    }
    void OnRefractiveIndexChanged(string value)
    {
        Laba8_LayerManager.Instance.BuildRay();
    }

    void OnThicknessChanged(string value)
    {
        // Invalid text is ignored; on success the slab is resized first, so the relayout and ray
        // rebuild use the new width.
        if (float.TryParse(value, out float result))
        {
            linkedVisual.SetThickness(result);
            Laba8_LayerManager.Instance.UpdateLayerPositions();
            Laba8_LayerManager.Instance.BuildRay();
        }
    }
}
