/*
 * Simulates a body thrown at a given speed and angle from a given height, moving in the y–z plane
 * under the magnitude of Physics.gravity. StartMovement checks the inputs, resets the body and
 * clock, and computes flight time and range in closed form for display. Update then places the
 * body from the same formulas at the total elapsed time until it falls back to the start level.
 * The body is reset to startPosition, but Update adds height to y, so the first frame lifts it by
 * height.
 */
using UnityEngine;
using TMPro;

public class Laba5_Task1 : MonoBehaviour
{
    // Вводимаые данные
    [SerializeField] private TMP_InputField startSpeed;
    [SerializeField] private TMP_InputField startHeight;
    [SerializeField] private TMP_InputField startAngle;

    // Выводимые данные
    [SerializeField] private TextMeshProUGUI rangeText;
    [SerializeField] private TextMeshProUGUI timeText;

    [SerializeField] private Transform plane;

    /// <summary>
    /// angle is in degrees from the horizontal toward +y; any value is accepted, including negative
    /// ones.
    /// </summary>
    private float speed, height, angle;   // переменные задачи
    private Vector3 startPosition;
    private bool isMoving = false;
    private float elapsedTime = 0f;

    void Start()
    {
        startPosition = plane.position;
    }

    void Update()
    {
        if (isMoving)
        {
            // Positions are computed from total elapsed time rather than frame by frame, so
            // varying frame lengths don't add up error.
            elapsedTime += Time.deltaTime;

            float rad = angle * Mathf.Deg2Rad;
            float vx = speed * Mathf.Cos(rad);  // горизонтальная скорость 
            float vy = speed * Mathf.Sin(rad);  // вертикальная скорость

            // координаты
            float z = startPosition.z + vx * elapsedTime;
            // For example, speed 10, angle 30°, height 5 and g 9.81 at t = 1 give 5 + 5 − 4.905 ≈
            // 5.10 above the start.
            float y = startPosition.y + height + vy * elapsedTime - 0.5f * Physics.gravity.magnitude * elapsedTime * elapsedTime;

            // The comparison uses the start level, not start plus height, so the body falls the
            // full height before it is clamped and stopped.
            if (y <= startPosition.y)
            {
                y = startPosition.y;
                isMoving = false;
            }

            // Horizontal travel goes along world z from the start; world x stays at startPosition.x.
            plane.position = new Vector3(startPosition.x, y, z);
        }
    }

    /// <summary>
    /// Checks stop at the first bad field and write a message into it. Speed must be positive and
    /// height zero or more, and nothing is stored on failure.
    /// </summary>
    public void StartMovement()
    {

        // обработка ввода скорости
        if (!float.TryParse(startSpeed.text, out float newSpeed) || newSpeed <= 0)
        {

            startSpeed.text = "Ошибка ввода скорости!";
            return;
        }

        // обработка ввода высоты
        if (!float.TryParse(startHeight.text, out float newHeight) || newHeight < 0)
        {

            startHeight.text = "Ошибка ввода высоты!";
            return;
        }

        // обработка ввода угла
        if (!float.TryParse(startAngle.text, out float newAngle))
        {

            startAngle.text = "Ошибка ввода угла!";
            return;
        }

        speed = newSpeed;
        height = newHeight;
        angle = newAngle;

        // запуск
        isMoving = true;

        // сбрасываем прошедшее время
        elapsedTime = 0f;

        // тело возвращается на исходную позицию
        plane.position = startPosition;

        // перевод в радианы
        float rad = angle * Mathf.Deg2Rad;

        // горизонтальная скорость
        float vx = speed * Mathf.Cos(rad);

        // вертикальная скорость
        float vy = speed * Mathf.Sin(rad);

        // время полета 
        float time = (vy + Mathf.Sqrt(vy * vy + 2 * Physics.gravity.magnitude * height)) / Physics.gravity.magnitude;

        // дальность полета
        float range = vx * time;

        // time is the positive root of height + vy·t − g·t²/2 = 0. For example, speed 10, 30°,
        // height 5 and g 9.81 give vy 5, √(25 + 98.1) ≈ 11.09 and time ≈ 1.64 s, so range ≈
        // 8.66·1.64 ≈ 14.2 m. Range is negative for angles past 90°.
        timeText.text = $"{time:F2} сек";
        rangeText.text = $"{range:F2} м";
    }

    /// <summary>
    /// The body stays where it is, and the displayed time and range keep their computed values.
    /// </summary>
    public void StopMovement()
    {

        isMoving = false;
    }
}
