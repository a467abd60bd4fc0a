using TMPro;
using UnityEngine;

/// <summary>
/// Moves the airplane around a circle at angular speed 2πf and shows that speed and the number of
/// revolutions f*t.
/// </summary>
public class Task1 : MonoBehaviour
{
    [SerializeField] private TMP_InputField RadiusInput;                  // Ввод радиуса
    [SerializeField] private TMP_InputField frequencyInput;               // Ввод частоты
    [SerializeField] private TMP_InputField timeInput;                    // Ввод времени

    [SerializeField] private TextMeshProUGUI RPTText;                     // Циклическая частота
    [SerializeField] private TextMeshProUGUI angularVelocityText;         // Угловая скорость

    [SerializeField] private Transform centr;                             // Центр окружности
    [SerializeField] private Transform airplane;                          // Самолет

    private float frequency;                                              // Частота движения
    private float radius;                                                 // Радиус окружности
    private float angularVelocity;                                        // Угловая скорость
    private bool isMoving;                                                // Флаг движения
    private float elapsedTime;                                            // Прошедшее время
    private float time;                                                   // Общее время полета

    private void Update()
    {
        // Анимирует движение самолета по круговой траектории при активированном движении
        if (isMoving)
        {
            // Увеличиваем время прошедшее с начала полета
            elapsedTime += Time.deltaTime;

            // Вычисление угла поворота
            float angle = angularVelocity * elapsedTime;

            // Вычисляем циклическую частоту
            float rpt = frequency * time;

            // Вычисление координат самолета
            float x = centr.position.x + radius * Mathf.Cos(angle);
            float z = centr.position.z + radius * Mathf.Sin(angle);

            // Обновление позиции самолета
            airplane.position = new Vector3(x, airplane.position.y, z);

            // Обновление отображения угловой скорости и циклической частоты
            angularVelocityText.text = $"{angularVelocity:F}";
            // rpt uses the entered time, not elapsed time, so the displayed value stays constant
            // during the flight.
            RPTText.text = $"{rpt:F}";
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
