using UnityEngine;

/// <summary>
/// Builds the teeth once, in Start. No earlier teeth are removed, so any further call adds
/// duplicates.
/// </summary>
public class Laba11_GearTeethGenerator : MonoBehaviour
{
    public int numberOfTeeth = 20; // Количество зубцов
    public float gearRadius = 0.5f; // Радиус шестерни
    [Header("Размеры зубца")]
    public float toothWidth = 0.1f; // Ширина зубца
    public float toothHeight = 0.2f; // Высота зубца
    public float toothDepth = 0.05f; // Глубина зубца

    [Header("Параметры шестерни")]
    public GameObject toothPrefab; // Здесь назначьте префаб зубца

    void Start()
    {
        GenerateTeeth();
    }

    void GenerateTeeth()
    {
        // Рассчитываем угол между зубцами
        float angleStep = 360f / numberOfTeeth;

        // Цикл создания зубцов
        for (int i = 0; i < numberOfTeeth; i++)
        {
            // Находим угол для текущего зубца
            float angle = i * angleStep;
            float rad = angle * Mathf.Deg2Rad;

            // Позиция зубца относительно центра шестерни
            Vector3 position = new Vector3(
                Mathf.Cos(rad) * gearRadius,
                0f,
                Mathf.Sin(rad) * gearRadius
            );

            // Создаём зубец
            GameObject tooth = Instantiate(toothPrefab, transform);

            // Устанавливаем позицию зубца
            tooth.transform.localPosition = position;

            // Поворачиваем зубец, чтобы он был направлен к центру шестерни
            tooth.transform.LookAt(transform.position);
            tooth.transform.Rotate(0f, 180f, 0f); // Разворачиваем
                                                  // Масштабируем
            tooth.transform.localScale = new Vector3(toothWidth, toothHeight, toothDepth);
        }
    }
}
