using TMPro;
using UnityEngine;

/// <summary>
/// Circles the airplane and shows the angle ωt and path R·ωt = 2πRft for the entered time.
/// </summary>
public class Task2 : MonoBehaviour
{
    [SerializeField] private TMP_InputField RadiusInput;                 // Ввод радиуса
    [SerializeField] private TMP_InputField frequencyInput;              // Ввод частоты
    [SerializeField] private TMP_InputField timeInput;                   // Ввод времени

    [SerializeField] private TextMeshProUGUI angleText;                  // Угол
    [SerializeField] private TextMeshProUGUI pathText;                   // Путь

    [SerializeField] private Transform centr;                            // Центр окружности
    [SerializeField] private Transform airplane;                         // Самолет

    private float frequency;                                             // Частота движения
    private float radius;                                                // Радиус окружности
    private float time;                                                  // Время движения
    private float angularVelocity;                                       // Угловая скорость
    private float elapsedTime;                                           // Прошедшее время
    private bool isMoving;

    private void Update()
    {
        // Анимирует движение самолета по круговой траектории при активированном движении
        if (isMoving)
        {
            // Увеличиваем время прошедшее с начала полета
            elapsedTime += Time.deltaTime;

            // Вычисление угла поворота
            float angle = angularVelocity * elapsedTime;

            // Вычисляем путь пройденный по окружности
            float distanceTraveled = 2 * Mathf.PI * radius * frequency * time;

            // Обновление информации о углу и пути
            angleText.text = $"{(angularVelocity * time):F2} рад";
            pathText.text = $"{distanceTraveled:F2} м";

            // Вычисление координат самолета
            float x = centr.position.x + radius * Mathf.Cos(angle);
            float z = centr.position.z + radius * Mathf.Sin(angle);

            // Обновление позиции самолета
            airplane.position = new Vector3(x, airplane.position.y, z);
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
