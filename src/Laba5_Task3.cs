using UnityEngine;
using TMPro;
/// <summary>
/// Launch from a height, stepped frame by frame, and the body keeps sliding along z at vx after
/// landing.
/// </summary>
public class Laba5_Task3 : MonoBehaviour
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
    [SerializeField] private TextMeshProUGUI totalPathText;

    [SerializeField] private Transform plane;   // объект, который двигается

    private float height, speed, angle;   // переменные задачи
    private Vector3 startPosition;
    private bool isMoving = false;
    private float elapsedTime = 0f;
    /// <summary>
    /// Speeds persist between frames because the motion is integrated step by step, not computed in
    /// closed form.
    /// </summary>
    private float vx;
    private float vy;
    private bool hasLanded = false;
    private Vector3 previousPosition;   // позиция тела на предыдищем шаге
    private void Start()
    {
        startPosition = plane.position;
        previousPosition = plane.position;
    }

    void Update()
    {
        if (isMoving)
        {
            elapsedTime += Time.deltaTime;

            // Обновляем скорости по времени: как в Laba5_Task2, vx постоянна, vy меняет только сила
            // тяжести
            vy -= Physics.gravity.magnitude * Time.deltaTime;     // - ускорение свободного падения по времени

            // обновляем координаты
            float z = plane.position.z + vx * Time.deltaTime;
            // Steps from the current position, so deltaTime jitter changes the path between runs.
            float y = plane.position.y + vy * Time.deltaTime;

            // Если достигли земли
            if (y <= startPosition.y)
            {
                // Launch starts height above startPosition, so the body lands back at its level.
                y = startPosition.y;
                isMoving = false;
                hasLanded = true;
            }

            // Применение новых координат
            plane.position = new Vector3(startPosition.x, y, z);
        }
        else if (hasLanded)
        {
            // Движение по инерции по х после приземления
            plane.position += new Vector3(0, 0, vx * Time.deltaTime);
        }
    }


    public void StartMovement()
    {

        // обработка ввода высоты
        if (!float.TryParse(startHeight.text, out height) || height < 0)
        {

            startHeight.text = "Ошибка ввода высоты!";
            return;
        }

        // обработка ввода ускорения
        if (!float.TryParse(startAcceleration.text, out speed) || speed <= 0)
        {

            startAcceleration.text = "Ошибка ввода ускорения!";
            return;
        }

        // обработка ввода угла
        if (!float.TryParse(startAngle.text, out angle))
        {

            startAngle.text = "Ошибка ввода угла!";
            return;
        }

        // запуск
        isMoving = true;

        // сбрасываем прошедшее время
        elapsedTime = 0f;
        // Cleared so the slide from the last run does not carry on.
        hasLanded = false;

        // тело возвращается на исходную позицию
        plane.position = startPosition + new Vector3(0, height, 0);

        // перевод в радианы
        float rad = angle * Mathf.Deg2Rad;

        // Начальное значение скоростей
        vx = speed * Mathf.Cos(rad);
        vy = speed * Mathf.Sin(rad);

        // время полета 
        float time = (vy + Mathf.Sqrt(vy * vy + 2 * Physics.gravity.magnitude * height)) / Physics.gravity.magnitude;

        // вычисляем характеристики движения

        float finalSpeedVx = vx; // горизонтальная скорость постоянна (нет ускорения)
        float finalSpeedVy = vy - Physics.gravity.magnitude * time; // вертикальная скорость с учетом гравитации

        float finalSpeed = Mathf.Sqrt(finalSpeedVx * finalSpeedVx + finalSpeedVy * finalSpeedVy);

        float forwardDistance = finalSpeedVx * time; // горизонтальная дальность
        float displacementY = vy * time - 0.5f * Physics.gravity.magnitude * time * time;

        // Полный путь - длина траектории, ∫√(vx² + vy²) dt, методом интегрирования
        int steps = 1000;
        float stepSize = time / steps;
        float totalDistance = 0f;

        for (int i = 0; i < steps; i++)
        {
            float stepVy = vy - Physics.gravity.magnitude * (i + 0.5f) * stepSize;
            totalDistance += Mathf.Sqrt(vx * vx + stepVy * stepVy) * stepSize;
        }

        // без полета (time = 0) средняя скорость равна начальной
        float avgSpeed = time > 0 ? totalDistance / time : speed;

        // вывод на экран
        timeText.text = $"{time:F2} сек";
        rangeText.text = $"{forwardDistance:F2} м";
        Debug.Log(displacementY);
        avgSpeedText.text = $"{avgSpeed:F2} м/с";
        finalSpeedText.text = $"{finalSpeed:F2} м/с";
        totalPathText.text = $"{totalDistance:F2} м";
    }

    public void StopMovement()
    {

        isMoving = false;
        hasLanded = false;
    }
}
