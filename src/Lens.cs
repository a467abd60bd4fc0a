/*
 * A lens component with a refractive index and a static Snell's-law refraction that the laser
 * shooter uses. On total internal reflection, Refract returns the mirrored direction instead.
 */
using UnityEngine;

public class Lens : MonoBehaviour
{
    public LensType lensType = LensType.Convex;
    public float refractiveIndex = 1.5f;

    public enum LensType { Convex, Concave }

    public static Vector3 Refract(Vector3 incident, Vector3 normal, float n1, float n2)
    {
        incident = incident.normalized;
        normal = normal.normalized;

        float relativeIndex = n1 / n2;
        float cosI = -Vector3.Dot(normal, incident);
        float sinT2 = relativeIndex * relativeIndex * (1.0f - cosI * cosI);

        if (sinT2 > 1.0f)
        {
            return Vector3.Reflect(incident, normal); // Полное отражение
        }

        float cosT = Mathf.Sqrt(1.0f - sinT2);
        return relativeIndex * incident + (relativeIndex * cosI - cosT) * normal;
    }

    public void ApplyLens(ref Vector3 direction, ref Vector3 position, Vector3 normal, float incomingRefractiveIndex)
    {
        // Refracts from the incoming medium into this lens; position is not modified.
        direction = Refract(direction, normal, incomingRefractiveIndex, refractiveIndex);
    }

}
