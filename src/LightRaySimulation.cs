using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Steps a ray through a fixed list of elements in list order, snapping to each element's position
/// rather than hitting surfaces.
/// </summary>
public class LightRaySimulation : MonoBehaviour
{
    public Transform rayOrigin;
    public float rayAngle = 45f;
    public float rayLength = 20f;
    public Vector3 targetPoint;
    public List<OpticalElement> opticalElements = new List<OpticalElement>();
    public LineRenderer lineRenderer;

    private void Start()
    {
        // Added in Start, on top of any set in the Inspector.
        opticalElements.Add(new OpticalElement(OpticalElement.ElementType.Lens, new Vector3(5f, 0f, 0f), OpticalElement.LensType.Convex));
        opticalElements.Add(new OpticalElement(OpticalElement.ElementType.Lens, new Vector3(10f, 0f, 0f), OpticalElement.LensType.Concave));
        opticalElements.Add(new OpticalElement(OpticalElement.ElementType.Mirror, new Vector3(15f, 0f, 0f), OpticalElement.LensType.Convex));

        lineRenderer.positionCount = 0;
    }

    private void Update()
    {
        CastLightRay();
    }

    private void CastLightRay()
    {
        // Angle in the XY plane from +x: 45 gives about (0.707, 0.707, 0).
        Vector3 rayDirection = new Vector3(Mathf.Cos(rayAngle * Mathf.Deg2Rad), Mathf.Sin(rayAngle * Mathf.Deg2Rad), 0).normalized;

        List<Vector3> rayPath = new List<Vector3>();
        rayPath.Add(rayOrigin.position);

        Vector3 currentPos = rayOrigin.position;

        foreach (var element in opticalElements)
        {
            // Elements farther than rayLength from the current point are skipped, and the next one
            // is measured from the same point.
            if (Vector3.Distance(currentPos, element.position) < rayLength)
            {
                if (element.type == OpticalElement.ElementType.Lens)
                {
                    rayDirection = Refract(rayDirection, element);
                }
                else if (element.type == OpticalElement.ElementType.Mirror)
                {
                    rayDirection = Reflect(rayDirection);
                }

                currentPos = element.position;
                rayPath.Add(currentPos);
            }
        }

        // Checks only the last reached element position against the target, within 0.5 units.
        if (Vector3.Distance(currentPos, targetPoint) < 0.5f)
        {
            Debug.Log("Луч попал в точку A!");
        }

        lineRenderer.positionCount = rayPath.Count;
        lineRenderer.SetPositions(rayPath.ToArray());
    }

    private Vector3 Refract(Vector3 incidentDirection, OpticalElement element)
    {
        // Используем закон Снелиуса для расчета преломления
        // Пример преломления на линзе
        float n1 = 1f;  // показатель преломления воздуха
        float n2 = element.refractiveIndex;  // показатель преломления линзы
        // Every lens is treated as a flat surface with its normal along x, facing the ray, so its
        // shape and focal length do not affect the result.
        Vector3 normal = incidentDirection.x > 0f ? Vector3.left : Vector3.right;
        float cosTheta = -Vector3.Dot(normal, incidentDirection);  // косинус угла падения
        float sinThetaSquared = (n1 / n2) * (n1 / n2) * (1 - cosTheta * cosTheta);

        if (sinThetaSquared > 1f)
        {
            // Если угол слишком большой, луч полностью отражается
            return Reflect(incidentDirection);  // Следуем правиле полного отражения
        }

        float cosThetaPrime = Mathf.Sqrt(1 - sinThetaSquared);
        Vector3 newDirection = (n1 / n2) * incidentDirection + ((n1 / n2) * cosTheta - cosThetaPrime) * normal;

        // Дополнительная логика для различных типов линз
        switch (element.lensType)
        {
            case OpticalElement.LensType.Convex:
                // Выпуклая линза (общее решение)
                break;
            case OpticalElement.LensType.Concave:
                // Вогнутая линза (общее решение)
                break;
            case OpticalElement.LensType.Cylindrical:
                // Цилиндрическая линза (особенности преломления вдоль одной оси)
                break;
            case OpticalElement.LensType.Biconvex:
                // Двояковыпуклая линза (оптические свойства обоих сторон)
                break;
            case OpticalElement.LensType.Biconcave:
                // Двояковогнутая линза (оптические свойства обоих сторон)
                break;
        }

        return newDirection;
    }

    private Vector3 Reflect(Vector3 incidentDirection)
    {
        // Используем правило отражения для расчета отскока луча от плоской поверхности
        return incidentDirection - 2 * Vector3.Dot(incidentDirection, Vector3.right) * Vector3.right;
    }

    /// <summary>
    /// Plain data element, not a scene object; only type, position, lensType and refractiveIndex
    /// are read.
    /// </summary>
    public class OpticalElement
    {
        public enum ElementType { Lens, Mirror }
        public enum LensType { Convex, Concave, Cylindrical, Biconvex, Biconcave }  // Расширенные типы линз

        public ElementType type;
        public Vector3 position;
        public LensType lensType;  // Тип линзы
        public float thickness = 1f;  // Диаметр линзы (для цилиндрических линз оно может быть разное для разных осей)
        public float refractiveIndex = 1.5f;  // Показатель преломления линзы
        public float focalLength = 2f;  // Фокусное расстояние линзы

        public OpticalElement(ElementType type, Vector3 position, LensType lensType = LensType.Convex)
        {
            this.type = type;
            this.position = position;
            this.lensType = lensType;
        }
    }
}
