/*
 * Moves the plane along a helix centred on its starting point. StartMovement checks the speed,
 * duration, radius and climb angle φ (strictly between 0° and 90°), derives the pitch step = tan φ
 * · 2πR and clears the state. Update then advances the angle by (speed/radius)·deltaTime, so the
 * horizontal speed equals the entered speed, and raises y by step/(2π) per radian. It also shows
 * the time, path and angle each frame until elapsedTime reaches the entered duration.
 */
using TMPro;
using UnityEngine;

public class Laba4_Task1 : MonoBehaviour
{
    [SerializeField] private TMP_InputField startSpeed;
    [SerializeField] private TMP_InputField startTime;
    [SerializeField] private TMP_InputField startRadius;
    [SerializeField] private TMP_InputField startAngle;

    [SerializeField] private TextMeshProUGUI timeText;
    [SerializeField] private TextMeshProUGUI pathText;
    [SerializeField] private TextMeshProUGUI angleText;

    [SerializeField] private Transform plane;

    private float speed;
    private float time;
    private float radius;
    private float angle;

    private float elapsedTime;
    private Vector3 startPosition;
    private bool isMoving;
    private float totalPath;

    /// <summary>
    /// Rise per full turn, set in StartMovement from φ and the radius.
    /// </summary>
    private float step;
    /// <summary>
    /// Climb angle in degrees, as entered.
    /// </summary>
    private float phi;

    private void Start()
    {
        startPosition = plane.position;
    }

    private void Update()
    {
        if (isMoving)
        {
            // Checked before the increment, so the last frame can pass the entered time by up to
            // one deltaTime.
            if (elapsedTime >= time)
            {
                isMoving = false;
                return;
            }

            float deltaTime = Time.deltaTime;
            elapsedTime += deltaTime;


            // ω = v/R; e.g. v = 2 and R = 4 give 0.5 rad/s.
            float angularSpeed = speed / radius;
            angle += angularSpeed * deltaTime;

            // The circle is centred on startPosition, so at angle 0 the plane sits one radius
            // along +X from where it started.
            float x = startPosition.x + radius * Mathf.Cos(angle);
            float z = startPosition.z + radius * Mathf.Sin(angle);

            // Высота растет пропорционально углу: шаг винтовой линии / (2 * π) на радиан
            float y = startPosition.y + ((step / (2 * Mathf.PI)) * angle);

            Vector3 newPosition = new Vector3(x, y, z);
            // The helix rises tan φ per unit of horizontal travel, so its length is v·t / cos φ.
            totalPath = speed * elapsedTime / Mathf.Cos(phi * Mathf.Deg2Rad);

            plane.position = newPosition;

            timeText.text = $"Время: {elapsedTime:F2} с";
            pathText.text = $"Пройденный путь: {totalPath:F2} м";
            angleText.text = $"Угол подъема: {phi:F2}°";
        }
    }

    public void StartMovement()
    {
        // Проверка на корректность ввода
        if (!float.TryParse(startSpeed.text, out float newSpeed) || newSpeed <= 0)
        {
            startSpeed.text = "Ошибка ввода скорости!";
            return;
        }

        if (!float.TryParse(startTime.text, out float newTime) || newTime <= 0)
        {
            startTime.text = "Ошибка ввода времени!";
            return;
        }

        if (!float.TryParse(startRadius.text, out float newRadius) || newRadius <= 0)
        {
            startRadius.text = "Ошибка ввода радиуса!";
            return;
        }

        // Excluding 0° and 90° keeps tan φ finite and cos φ non-zero in the path formula.
        if (!float.TryParse(startAngle.text, out float newPhi) || newPhi <= 0 || newPhi >= 90f)
        {
            startAngle.text = "Ошибка ввода угла!";
            return;
        }

        speed = newSpeed;
        time = newTime;
        radius = newRadius;
        phi = newPhi;

        // Конвертируем угол в радианы
        float radiansAngle = phi * Mathf.Deg2Rad;
        // Example: φ = 45° and R = 1 give a pitch of 2π ≈ 6.28 per turn.
        step = Mathf.Tan(radiansAngle) * (2 * Mathf.PI * radius);

        // Запускаем движение
        isMoving = true;
        elapsedTime = 0f;
        angle = 0f;
        totalPath = 0f;

        // The plane returns to its start, and the first Update then moves it onto the circle.
        plane.position = startPosition;

        timeText.text = "0.00 с";
        pathText.text = "0.00 м";
        angleText.text = $"{phi:F2}°";
    }

    public void StopMovement()
    {
        // Leaves the plane in place; the next StartMovement resets the angle and path.
        isMoving = false;
    }
}
