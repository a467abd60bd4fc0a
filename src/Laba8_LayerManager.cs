/*
 * Keeps the list of layers, each pairing a UI row with a coloured slab in the scene, and exposes
 * itself through a static Instance. AddLayer creates and links both halves, then lays the slabs
 * end to end along x from zero. Thickness edits come back through UpdateLayerPositions and
 * BuildRay. BuildRay copies each row's thickness and refractive index into the multi-layer ray
 * script and redraws it, while the laser shooter reads the same live list each frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class Laba8_LayerManager : MonoBehaviour
{
    public static Laba8_LayerManager Instance { get; private set; }

    public GameObject layerPrefab;
    public Transform contentPanel;
    public Laba8_MultiLayerRefractedRay rayScript;
    public Transform sceneLayerParent;
    public GameObject layerScenePrefab;
    public Laba8_LensRayTracer script;
    public GameObject Lens;

    private List<Laba8_LayerUIElement> layerElements = new List<Laba8_LayerUIElement>();

    void Awake()
    {
        // The last instance to wake wins, and other scripts reach the manager only through this
        // property.
        Instance = this;

        // Both tagged objects must be found, or script and Lens keep their assigned values.
        if (script == null)
        {
            // Автопоиск по тегам
            GameObject cannon = GameObject.FindWithTag("Cannon");
            GameObject lens = GameObject.FindWithTag("Lens");

            if (cannon != null & lens != null)
            {
                script = cannon.GetComponent<Laba8_LensRayTracer>();
                Lens = lens;
            }
        }
    }

    public void AddLayer()
    {
        GameObject newUI = Instantiate(layerPrefab, contentPanel);
        Laba8_LayerUIElement layerUIElement = newUI.GetComponent<Laba8_LayerUIElement>();
        // This runs before the new row is added, so the first layer gets index -1 and the title
        // "Среда 1", and the second gets "Среда 2".
        layerUIElement.SetLayerTitle(layerElements.Count - 1);

        GameObject newVisual = Instantiate(layerScenePrefab, sceneLayerParent);
        // The sum of the existing slab widths; the layout pass below recomputes every position
        // anyway.
        float xOffset = CalculateStackedXOffset();
        newVisual.transform.position = new Vector3(xOffset, 0, 4.32f);

        Laba8_LayerVisual visual = newVisual.GetComponent<Laba8_LayerVisual>();
        visual.SetThickness(1f);
        visual.SetColor(Random.ColorHSV());

        layerUIElement.linkedVisual = visual;
        layerElements.Add(layerUIElement);
        UpdateLayerPositions();
    }

    float CalculateStackedXOffset()
    {
        float offset = 0f;
        foreach (var layer in layerElements)
        {
            offset += layer.linkedVisual.transform.localScale.x;
        }
        return offset;
    }

    public void UpdateLayerPositions()
    {
        float currentX = 0f;
        foreach (var layer in layerElements)
        {
            var visual = layer.linkedVisual;
            Vector3 pos = visual.transform.position;
            // Each slab centre sits half a width past the running edge, so widths 1 and 2 give
            // centres 0.5 and 2.0. Only x changes; y and z keep their creation values.
            pos.x = currentX + visual.transform.localScale.x / 2;
            visual.transform.position = pos;
            currentX += visual.transform.localScale.x;
        }
    }

    public void ClearLayers()
    {
        foreach (var layer in layerElements)
        {
            Destroy(layer.gameObject);
            // The UI row and its slab are destroyed together, so no visual outlives its row.
            Destroy(layer.linkedVisual.gameObject);
        }
        layerElements.Clear();
        UpdateLayerPositions();
    }

    public void BuildRay()
    {
        rayScript.layers.Clear();
        foreach (var ui in layerElements)
        {
            rayScript.layers.Add(new Laba8_MultiLayerRefractedRay.MaterialLayer()
            {
                thickness = ui.Thickness,
                refractiveIndex = ui.RefractiveIndex
            });
        }

        rayScript.UpdateRay();
    }

    public void FireRay()
    {
        BuildRay();
        rayScript.CastRay();
    }

    public List<Laba8_LayerUIElement> GetLayerElements()
    {
        // The list itself is returned, so callers see later additions and clearing.
        return layerElements;
    }

    public void OffOnLinza()
    {
        if (script != null)
        {
            // Enabled state and lens visibility are flipped separately, so they stay in step only
            // if they started in step.
            script.enabled = !script.enabled;
            Lens.SetActive(!Lens.activeSelf);
        }
        else
        {
            Debug.LogError("Не найден Laba8_LensRayTracer на объекте!");
        }
    }
}
