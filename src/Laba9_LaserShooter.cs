/*
 * Each frame, traces a laser from this object along its forward axis with raycasts of length
 * laserLength, adding each hit point to the line. Mirror-tagged colliders reflect the beam and
 * Lens-tagged colliders with a Lens component refract it on entry. A LaserTarget tag ends the beam
 * as a hit, and any other collider ends it. A miss extends the beam by laserLength and stops.
 * Afterwards the target found in Start is recoloured by whether this frame's beam reached a
 * target.
 */
using System.Collections.Generic;
using UnityEngine;

public class Laba9_LaserShooter : MonoBehaviour
{
    public LineRenderer lineRenderer;
    public float laserLength = 10f;
    public int maxReflections = 21;
    public int maxLensPasses = 5;
    private LaserTarget target;

    void Start()
    {
        target = FindObjectOfType<LaserTarget>();
    }

    void Update()
    {
        ShootLaser();
    }

    void ShootLaser()
    {
        List<Vector3> laserPositions = new List<Vector3>();

        Vector3 direction = transform.forward.normalized;
        Vector3 currentPosition = transform.position;
        laserPositions.Add(currentPosition);

        RaycastHit hit;
        int reflections = 0;
        bool targetHit = false;

        float currentRefractiveIndex = 1.0f;
        int lensPasses = 0;
        bool isInLens = false;

        // Only mirror bounces count toward this limit; lens passes have their own cap below.
        while (reflections < maxReflections)
        {
            if (Physics.Raycast(currentPosition, direction, out hit, laserLength))
            {
                laserPositions.Add(hit.point);
                currentPosition = hit.point;

                if (hit.collider.CompareTag("Mirror"))
                {
                    Vector3 normal = hit.normal;
                    // The direction is mirrored about the surface normal, so (1,0,0) meeting a
                    // normal of (-1,0,0) comes back as (-1,0,0).
                    direction = Vector3.Reflect(direction, normal);
                    reflections++;
                    Debug.Log("Отражение от зеркала");
                    // A mirror bounce marks the beam as outside any lens, so the next lens hit
                    // refracts again.
                    isInLens = false;
                }
                else if (hit.collider.CompareTag("Lens"))
                {
                    Lens lens = hit.collider.GetComponent<Lens>();
                    // While already inside a lens, a further lens hit adds its point, leaves the
                    // direction unchanged and steps past the hit.
                    if (lens != null && !isInLens)
                    {
                        if (lensPasses < maxLensPasses)
                        {
                            lensPasses++;
                            isInLens = true;

                            Vector3 normal = hit.normal;
                            // Refraction starts from the index the beam is currently in, which
                            // then becomes the lens index.
                            direction = Lens.Refract(direction, normal, currentRefractiveIndex, lens.refractiveIndex);
                            currentRefractiveIndex = lens.refractiveIndex;
                            Debug.Log("Преломление через линзу");

                            // Сдвиг точки, чтобы не попасть в коллайдер снова внутри линзы
                            currentPosition = hit.point + direction * 0.1f;
                            laserPositions.Add(currentPosition);
                        }
                        else
                        {
                            Debug.LogWarning("Превышено количество проходов через линзу.");
                            // Reaching maxLensPasses ends the trace at the lens hit point.
                            break;
                        }
                    }
                    else
                    {
                        currentPosition = hit.point + direction * 0.1f;
                    }
                }
                else if (hit.collider.CompareTag("LaserTarget"))
                {
                    // The beam ends at the target.
                    targetHit = true;
                    break;
                }
                else
                {
                    break;
                }
            }
            else
            {
                currentPosition += direction * laserLength;
                laserPositions.Add(currentPosition);
                Debug.Log("Лазер не столкнулся с объектом, продолжение");
                break;
            }
        }

        if (target != null)
        {
            // The recoloured target is the one found at Start, not necessarily the collider the
            // beam hit.
            target.ChangeColorOnHit(targetHit);
        }

        lineRenderer.positionCount = laserPositions.Count;
        lineRenderer.SetPositions(laserPositions.ToArray());
    }
}
