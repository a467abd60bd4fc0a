/*
 * Each frame, casts a horizontal ray from this object along its right axis against the lens layer
 * mask and draws the path with the LineRenderer on the same object.
 */
using System.Collections.Generic;
using UnityEngine;

public class Laba8_LensRayTracer : MonoBehaviour
{
    public Transform focalPoint; // Точка за линзой
    public LayerMask lensLayer;  // Маска для 3D-коллайдера линзы

    private LineRenderer lineRenderer;

    void Start()
    {
        lineRenderer = GetComponent<LineRenderer>();

    }

    void Update()
    {
        ShootRay();
    }

    void ShootRay()
    {
        List<Vector3> rayPoints = new List<Vector3>();

        // Начальная точка — пушка
        Vector3 origin = transform.position;
        // The y component is dropped to keep the ray in the horizontal plane.
        Vector3 direction = new Vector3(transform.right.x, 0, transform.right.z).normalized;

        rayPoints.Add(origin);

        // Выстрел до линзы
        if (Physics.Raycast(origin, direction, out RaycastHit hit, 100f, lensLayer))
        {
            rayPoints.Add(hit.point);

            // The outgoing ray is always +x whatever the hit angle.
            Vector3 targetDir = Vector3.right;
            // The continuation starts 0.01 past the hit point, and the drawn segment runs 100
            // units beyond that.
            Vector3 refractionOrigin = hit.point + targetDir * 0.01f;

            rayPoints.Add(refractionOrigin + targetDir * 100f);
        }
        else
        {
            // Промах — луч вперёд
            rayPoints.Add(origin + direction * 100f);
        }

        lineRenderer.positionCount = rayPoints.Count;
        lineRenderer.SetPositions(rayPoints.ToArray());
    }


    void OnDrawGizmos()
    {
        // focalPoint is only drawn in the editor; the traced ray does not use it.
        if (focalPoint != null)
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawSphere(focalPoint.position, 0.1f);
        }
    }
}
