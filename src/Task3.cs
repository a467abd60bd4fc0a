using TMPro;
using UnityEngine;

/// <summary>
/// Circles the airplane and shows its polar angle in degrees, coordinates, linear speed, elapsed
/// time and f*t.
/// </summary>
public class Task3 : MonoBehaviour
{
    [SerializeField] private TMP_InputField RadiusInput;                // Ввод радиуса
    [SerializeField] private TMP_InputField frequencyInput;             // Ввод частоты
    [SerializeField] private TMP_InputField timeInput;                  // Ввод времени

    [SerializeField] private TextMeshProUGUI angleText;                 // Угол
    [SerializeField] private TextMeshProUGUI coordinateText;            // Координаты
    [SerializeField] private TextMeshProUGUI speedText;                 // Скорость
    [SerializeField] private TextMeshProUGUI timeText;                  // Время
    [SerializeField] private TextMeshProUGUI RPTText;                   // Циклическая частота

    [SerializeField] private Transform centr;                           // Центр окружности
    [SerializeField] private Transform airplane;                        // Самолет

    private float frequency;                                            // Частота
    private float radius;                                               // Радиус окружности
    private float time;                                                 // Цикл
    private float angularVelocity;                                      // Угловая скорость
    private float elapsedTime;                                          // Прошедшее время
    private bool isMoving;                                              // Флаг движения

    private void Update()
    {
        // Анимирует движение самолета по круговой траектории при активированном движении
        if (isMoving)
        {
            // Увеличиваем время прошедшее с начала полета
            elapsedTime += Time.deltaTime;

            // Вычисление угла поворота
            float angle = angularVelocity * elapsedTime;

            // Циклическая частота
            float rpt = frequency * time;

            // Расчет линейной скорости движения (v = R * omega) для равномерного движения по кругу
            float lineSpeed = radius * angularVelocity;

            // Обновление координат самолета
            float x = centr.position.x + radius * Mathf.Cos(angle);
            float z = centr.position.z + radius * Mathf.Sin(angle);

            // Atan2 returns -180..180; adding 360 to negatives maps the angle to 0..360 so it
            // wraps instead of going negative.
            float degrees = Mathf.Atan2(z - centr.position.z, x - centr.position.x) * Mathf.Rad2Deg;
            if (degrees < 0)
            {
                degrees += 360f;
            }

            // Обновление позиции самолета
            airplane.position = new Vector3(x, airplane.position.y, z);


            // Обновление информации об угле, координатах, линейной скорости и времени
            angleText.text = $"{degrees:F2} град";
            coordinateText.text = $"x: {x:F2}, z: {z:F2}";
            speedText.text = $"{lineSpeed:F2} м/c";
            timeText.text = $"{elapsedTime:F2} c";
            // Unlike the other outputs this uses the entered time, so it stays fixed during the
            // run.
            RPTText.text = $"{rpt:F2}";
        }
    }

    // Запуск движения
    public void StartMovement()
    {
        // Проверка значений на корректность
        if (!float.TryParse(RadiusInput.text, out float newRadius) || newRadius <= 0)
        {
            RadiusInput.text = "Ошибка ввода радиуса!";
            return;
        }

        if (!float.TryParse(timeInput.text, out float newTime) || newTime <= 0)
        {
            timeInput.text = "Ошибка ввода времени!";
            return;
        }

        // Frequency must be positive, so the angle always grows and the plane circles counter to
        // the x-to-z sweep of increasing angle.
        if (!float.TryParse(frequencyInput.text, out float newFrequency) || newFrequency <= 0)
        {
            frequencyInput.text = "Ошибка ввода частоты!";
            return;
        }

        radius = newRadius;
        time = newTime;
        frequency = newFrequency;

        // Вычисляем угловую скорость (omega = 2 * PI * frequency) для движения по окружности
        angularVelocity = 2 * Mathf.PI * frequency;

        // Перемещаем самолет в начальную точку на окружности
        airplane.position = new Vector3(centr.position.x + radius, airplane.position.y, centr.position.z);

        // Запуск перемещения
        isMoving = true;
        elapsedTime = 0f;
    }

    // Остановка движения
    public void StopMovement()
    {
        isMoving = false;
    }
}
