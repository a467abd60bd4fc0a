/*
 * Draws a ray through a stack of layers defined by thickness and refractive index rather than by
 * scene geometry. CastRay starts at rayOrigin along its right axis and refracts at each boundary
 * with a normal fixed at -x. It then advances by the layer's thickness along the refracted
 * direction, so each segment is as long as the thickness. A last refraction into air adds a 5-unit
 * exit segment. The layer manager fills the list and calls UpdateRay, which logs each boundary and
 * recasts.
 */
using System.Collections.Generic;
using UnityEngine;

public class Laba8_MultiLayerRefractedRay : MonoBehaviour
{
    public Transform rayOrigin;
    public float rayLength = 10f;
    public LineRenderer lineRenderer;

    [System.Serializable]
    public class MaterialLayer
    {
        public float thickness = 1f;
        public float refractiveIndex = 1.5f;
    }

    public List<MaterialLayer> layers = new List<MaterialLayer>();

    public void CastRay()
    {
        List<Vector3> points = new List<Vector3>();

        Vector3 entry = rayOrigin.position;
        Vector3 direction = rayOrigin.right.normalized;
        float currentRefractiveIndex = 1.0f;

        points.Add(entry);

        for (int i = 0; i < layers.Count; i++)
        {
            var layer = layers[i];

            // Нормаль к поверхности входа (против оси X, навстречу лучу)
            Vector3 normal = -Vector3.right;

            // Угол входа в слой
            Vector3 refracted;
            // Total internal reflection stops the walk and skips the remaining layers.
            if (!Refract(direction, normal, currentRefractiveIndex, layer.refractiveIndex, out refracted))
            {
                break;
            }

            // Смещаем дальше в глубь по оси X
            Vector3 exitPoint = points[points.Count - 1] + refracted * layer.thickness;
            points.Add(exitPoint);

            direction = refracted;
            currentRefractiveIndex = layer.refractiveIndex;
        }

        // Последнее преломление в воздух (наружу)
        if (layers.Count > 0)
        {
            Vector3 normal = -Vector3.right;
            MaterialLayer lastLayer = layers[layers.Count - 1];
            Vector3 finalRefracted;
            // If leaving into air would be totally reflected, no exit segment is drawn.
            if (Refract(direction, normal, lastLayer.refractiveIndex, 1.0f, out finalRefracted))
            {
                Vector3 finalExit = points[points.Count - 1] + finalRefracted * 5f;
                points.Add(finalExit);
            }
        }

        lineRenderer.positionCount = points.Count;
        lineRenderer.SetPositions(points.ToArray());
    }

    bool Refract(Vector3 incident, Vector3 normal, float n1, float n2, out Vector3 refracted)
    {
        // Inputs are normalized so callers may pass any length; on total internal reflection
        // refracted is zero and false is returned.
        incident = incident.normalized;
        normal = normal.normalized;

        float n = n1 / n2;
        float cosI = -Vector3.Dot(normal, incident);
        float sinT2 = n * n * (1.0f - cosI * cosI);

        if (sinT2 > 1.0f)
        {
            refracted = Vector3.zero;
            return false;
        }

        float cosT = Mathf.Sqrt(1.0f - sinT2);
        refracted = n * incident + (n * cosI - cosT) * normal;
        return true;
    }

    public void UpdateRay()
    {
        Debug.Log("🔄 Updating Ray...");
        for (int i = 0; i < layers.Count; i++)
        {
            // The first layer is entered from air and each later one from the layer before it.
            float n1 = (i == 0) ? 1.0f : layers[i - 1].refractiveIndex;
            float n2 = layers[i].refractiveIndex;

            Debug.Log($"Layer {i}: n1 = {n1}, n2 = {n2}, thickness = {layers[i].thickness}");
        }
        CastRay();
    }
}
