/*
 * Sets its renderer to defaultColor at start, then each ChangeColorOnHit call chooses hitColor or
 * defaultColor.
 */
using UnityEngine;

public class LaserTarget : MonoBehaviour
{
    public Color defaultColor = Color.green;
    public Color hitColor = Color.red;
    private Renderer targetRenderer;

    void Start()
    {
        targetRenderer = GetComponent<Renderer>();
        targetRenderer.material.color = defaultColor;
    }

    public void ChangeColorOnHit(bool isHit)
    {
        if (isHit)
        {
            targetRenderer.material.color = hitColor;
        }
        else
        {
            targetRenderer.material.color = defaultColor;
        }
    }
}
