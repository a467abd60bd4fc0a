using UnityEngine;
using TMPro;
/// <summary>
/// Launches the ball along a slider-chosen yaw at the entered speed; Stop freezes time.
/// </summary>
public class Laba7_MovementController : MonoBehaviour
{
    // Ввод данных
    [SerializeField] private TMP_InputField startSpeed;

    public Rigidbody rb;

    private float speed;

    public UnityEngine.UI.Slider angleSlider;
    public TMP_Text angleText;

    float angle;

    private Vector3 startPosition;
    void Start()
    {

        startPosition = rb.position;
    }

    /// <summary>
    /// Reads the slider every frame, so the text follows it even without a change event.
    /// </summary>
    private void LateUpdate()
    {

        // Обновление значения угла
        UpdateAngle(angleSlider.value);
    }

    // Метод для обновления значения угла и отображения текста
    public void UpdateAngle(float newAngle)
    {
        angle = newAngle;
        angleText.text = $"Угол: {angle:F0}°"; // Обновляем текст с выводом угла
    }

    public void StartMovement()
    {
        // Восстановление нормальной скорости времени в случае заблокированного управления 
        Time.timeScale = 1f;

        // проверка скорости
        if (!float.TryParse(startSpeed.text, out speed) || speed <= 0)
        {

            startSpeed.text =
                "Ошибка ввода скорости!";
            return;
        }

        // возвращение шарика на стартовую позицию
        rb.position = startPosition;

        // Вычисляем вектор направления на основе угла
        float angleInRadians = angle * Mathf.Deg2Rad; // Конвертация угла в радианы
        // Zero degrees aims along +z; positive angles turn toward −x. Example: 90° gives (−1, 0,
        // 0).
        Vector3 direction = new(Mathf.Sin(-angleInRadians), 0, Mathf.Cos(-angleInRadians));
        rb.linearVelocity = direction.normalized * speed;
    }

    public void Stop() { Time.timeScale = 0f; }
}
