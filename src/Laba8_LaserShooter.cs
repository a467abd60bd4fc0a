/*
 * Each frame, traces a laser from this object along its forward axis through the layer manager's
 * layers. Each layer is treated as a slab between two planes perpendicular to x, centred on its
 * scene visual and as wide as its thickness. The beam bends by Snell's law on entering from air
 * and on leaving back into air, and the entry and exit points form the polyline given to the line
 * renderer. With no layers the line is left as it was.
 */
using System.Collections.Generic;
using UnityEngine;

public class Laba8_LaserShooter : MonoBehaviour
{
    public LineRenderer lineRenderer;
    public float laserLength = 10f;
    public float rayStartHeight = 10f;
    public float startAngleDegrees = 0f;

    void Update()
    {
        ShootLaser();

        Debug.DrawRay(transform.position + Vector3.up * rayStartHeight, transform.right * 5, Color.red);
        Debug.Log("Rotation Y: " + transform.eulerAngles.y);
        Debug.Log("Transform.right: " + transform.right);

        // Полное положение вектора в мире
        Vector3 worldDir = transform.TransformDirection(Vector3.right);
        Debug.Log("World-space direction: " + worldDir);
    }

    void ShootLaser()
    {
        List<Laba8_LayerUIElement> layers = Laba8_LayerManager.Instance.GetLayerElements();
        if (layers == null || layers.Count == 0)
        {
            return;
        }

        List<Vector3> laserPositions = new List<Vector3>();
        Vector3 rayDirection = transform.forward.normalized;
        Vector3 rayStart = transform.position;

        float currentN = 1.0f;
        laserPositions.Add(rayStart);

        foreach (var layer in layers)
        {
            Laba8_LayerVisual visual = layer.linkedVisual;
            float newN = layer.RefractiveIndex;
            float thickness = layer.Thickness;

            // A slab centred at x = 3 with thickness 1 has faces at x = 2.5 and x = 3.5.
            float plane1 = visual.transform.position.x - (thickness / 2);
            float plane2 = visual.transform.position.x + (thickness / 2);

            // Distance along the ray to the entry plane, solved from rayStart.x + t * direction.x
            // = plane1.
            float t1 = (plane1 - rayStart.x) / rayDirection.x;
            Vector3 hitPoint1 = rayStart + rayDirection * t1;
            laserPositions.Add(hitPoint1);

            // The normal points against the ray's x component, because Refract expects it to face
            // the incoming ray.
            Vector3 normal1 = rayDirection.x > 0 ? Vector3.left : Vector3.right;
            rayDirection = Refract(rayDirection, normal1, currentN, newN);
            currentN = newN;
            rayStart = hitPoint1;

            float t2 = (plane2 - rayStart.x) / rayDirection.x;
            Vector3 hitPoint2 = rayStart + rayDirection * t2;
            laserPositions.Add(hitPoint2);

            Vector3 normal2 = rayDirection.x > 0 ? Vector3.left : Vector3.right;
            rayDirection = Refract(rayDirection, normal2, currentN, 1.0f); // возвращаемся в воздух
            currentN = 1.0f;
            rayStart = hitPoint2;
        }

        // After the last slab the beam continues 20 units in its final direction.
        Vector3 finalEndPoint = rayStart + rayDirection * 20f;
        laserPositions.Add(finalEndPoint);

        lineRenderer.positionCount = laserPositions.Count;
        lineRenderer.SetPositions(laserPositions.ToArray());
    }

    Vector3 Refract(Vector3 incident, Vector3 normal, float n1, float n2)
    {
        // Vector form of Snell's law, for example n1 = 1, n2 = 1.5, incident (1,0,0) and normal
        // (-1,0,0) give cosI = 1, sinT2 = 0 and an undeflected ray.
        float n = n1 / n2;
        float cosI = -Vector3.Dot(normal, incident);
        float sinT2 = n * n * (1.0f - cosI * cosI);

        // Total internal reflection leaves no refracted ray, so the ray is mirrored about the
        // normal instead.
        if (sinT2 > 1.0f)
        {
            return Vector3.Reflect(incident, normal);
        }

        float cosT = Mathf.Sqrt(1.0f - sinT2);
        return n * incident + (n * cosI - cosT) * normal;
    }
}
