using UnityEngine;
using TMPro;

/// <summary>
/// Like Laba5_Task1, but the acceleration field is read as the launch speed, and average and
/// final speeds are also shown.
/// </summary>
public class Laba5_Task2 : MonoBehaviour
{
    // Вводимые данные
    [SerializeField] private TMP_InputField startHeight;
    [SerializeField] private TMP_InputField startAngle;
    [SerializeField] private TMP_InputField startAcceleration;

    // Выводимые данные
    [SerializeField] private TextMeshProUGUI rangeText;
    [SerializeField] private TextMeshProUGUI timeText;
    [SerializeField] private TextMeshProUGUI avgSpeedText;
    [SerializeField] private TextMeshProUGUI finalSpeedText;

    [SerializeField] private Transform plane;

    private float height, speed, angle;   // переменные задачи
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
            elapsedTime += Time.deltaTime;

            float rad = angle * Mathf.Deg2Rad;
            float vx = speed * Mathf.Cos(rad);  // горизонтальная скорость тела
            float vy = speed * Mathf.Sin(rad);  // вертикальная скорость тела

            // координаты
            float z = startPosition.z + vx * elapsedTime;
            float y = startPosition.y + height + vy * elapsedTime - 0.5f * Physics.gravity.magnitude * elapsedTime * elapsedTime;

            // Flight ends at startPosition.y; the body is drawn height above that.
            if (y <= startPosition.y)
            {
                y = startPosition.y;
                isMoving = false;
            }

            // Travel goes along world z from the start, with x fixed at startPosition.x.
            plane.position = new Vector3(startPosition.x, y, z);
        }
    }

    public void StartMovement()
    {

        // обработка ввода высоты
        if (!float.TryParse(startHeight.text, out float newHeight) || newHeight < 0)
        {

            startHeight.text = "Ошибка ввода высоты!";
            return;
        }

        // обработка ввода ускорения
        if (!float.TryParse(startAcceleration.text, out float newSpeed) || newSpeed <= 0)
        {

            // Must be positive, otherwise there is no launch speed.
            startAcceleration.text = "Ошибка ввода ускорения!";
            return;
        }

        // обработка ввода угла
        if (!float.TryParse(startAngle.text, out float newAngle))
        {

            startAngle.text = "Ошибка ввода угла!";
            return;
        }

        height = newHeight;
        speed = newSpeed;
        angle = newAngle;

        // запуск
        isMoving = true;

        // сбрасываем прошедшее время
        elapsedTime = 0f;

        // тело возвращается на исходную позицию
        plane.position = startPosition;

        // перевод в радианы
        float rad = angle * Mathf.Deg2Rad;

        // горизонтальная скорость тела
        float vx = speed * Mathf.Cos(rad);

        // вертикальная скорость тела
        float vy = speed * Mathf.Sin(rad);

        // время полета 
        float time = (vy + Mathf.Sqrt(vy * vy + 2 * Physics.gravity.magnitude * height)) / Physics.gravity.magnitude;

        // модуль горизонтальной скорости
        float absVx = Mathf.Abs(vx);

        // дальность полета
        float range = absVx * time;

        // вертикальное перемещение тела к моменту приземления
        float displacementY = vy * time - 0.5f * Physics.gravity.magnitude * time * time;

        // средняя скорость тела; без полета (time = 0) она равна начальной
        float avgSpeed = time > 0 ? Mathf.Sqrt(displacementY * displacementY + range * range) / time : speed;

        // вертикальная скорость тела в конце движения
        float finalSpeedVy = vy - Physics.gravity.magnitude * time;

        // модуль скорости тела в конце движения
        float finalSpeed = Mathf.Sqrt(absVx * absVx + finalSpeedVy * finalSpeedVy);

        // Average speed is straight-line displacement over time. Example: range 10, height 5, time
        // 2 gives sqrt(125)/2 ≈ 5.59.
        timeText.text = $"{time:F2} сек";
        rangeText.text = $"{range:F2} м";
        avgSpeedText.text = $"{avgSpeed:F2} м/с";
        finalSpeedText.text = $"{finalSpeed:F2} м/с";
    }

    public void StopMovement()
    {

        isMoving = false;
    }

}
