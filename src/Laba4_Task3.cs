/*
 * Moves a Transform along a helix around the vertical axis through its start position, with speed
 * following v0 + A·t + B·t²/2, and shows elapsed time and path length. StartMovement checks six
 * input fields, stores them, derives the rise per turn from the incline and resets the run. Update
 * then steps the body each frame until the entered time has passed. StopMovement only halts
 * Update; the next start always resets from the start position.
 */
using UnityEngine;
using TMPro;
public class Laba4_Task3 : MonoBehaviour
{
    // Вводимые данные
    [SerializeField] private TMP_InputField startSpeed;
    /// <summary>
    /// A is the linear term and B the quadratic term of the speed law in Update; either may be
    /// negative.
    /// </summary>
    [SerializeField] private TMP_InputField startA;
    [SerializeField] private TMP_InputField startB;
    [SerializeField] private TMP_InputField startTime;
    [SerializeField] private TMP_InputField startRadius;
    [SerializeField] private TMP_InputField startAngle;

    // Вывод данных
    [SerializeField] private TextMeshProUGUI timeText;
    [SerializeField] private TextMeshProUGUI pathText;

    [SerializeField] private Transform plane;

    /// <summary>
    /// speed holds only the starting speed, which must be zero or more; with negative A or B the
    /// speed can still turn negative later.
    /// </summary>
    private float speed, accelerationA, accelerationB;
    private float time, radius, phi;

    /// <summary>
    /// For radius 2 and phi 30°, tan 30°·2π·2 ≈ 0.577·12.57 ≈ 7.26 units of rise per turn.
    /// </summary>
    private float step; // шаг по высоте за 1 оборот
    private float elapsedTime;
    private float totalPath;
    /// <summary>
    /// The current polar angle in radians, accumulated each frame and reset to 0 on start; the
    /// incline is kept separately in phi, in degrees.
    /// </summary>
    private float angle;

    private Vector3 startPosition;
    private bool isMoving = false;
    private void Start()
    {

        // Recorded once, so each restart puts the body back here and the circle is centred on this
        // point's x and z.
        startPosition = plane.position;
    }

    private void Update()
    {
        if (isMoving)
        {
            // The run ends on the first frame whose check finds elapsedTime at or beyond time.
            if (elapsedTime < time)
            {
                float dt = Time.deltaTime;
                // Time is advanced first, so the speed, path and angle below all use the time at
                // the end of this frame. For example, v0 2, A 1 and B 0.5 at t 2 give 2 + 2 + 1 =
                // 5 units/s. Abs keeps the path growing while the speed is negative, while the
                // angle then decreases and the body turns back.
                elapsedTime += dt;

                // текущая скорость
                float speedAtTime =
                    speed +
                    accelerationA * elapsedTime +
                    0.5f * accelerationB * elapsedTime * elapsedTime;

                // пройденный путь по винтовой линии: горизонтальная скорость / cos φ
                totalPath += Mathf.Abs(speedAtTime) * Time.deltaTime / Mathf.Cos(phi * Mathf.Deg2Rad);

                // угловая скорость
                float angularSpeed = speedAtTime / radius;

                // обновление угла
                angle += angularSpeed * dt;

                // расчет координат
                float x = startPosition.x + radius * Mathf.Cos(angle);
                // At angle 0 the point lies radius units along +x from the start, so the body
                // jumps there on the first frame.
                float z = startPosition.z + radius * Mathf.Sin(angle);

                // высота
                float y = startPosition.y + step * (angle / (2 * Mathf.PI));

                // Итоговые координаты
                Vector3 newPos = new(x, y, z);
                // Height rises by step for each 2π of accumulated angle and drops when the angle
                // decreases.
                plane.position = newPos;

                // вывод на экран
                timeText.text =
                    $"Время: {elapsedTime:F2} с";

                pathText.text =
                    $"Пройденный путь: {totalPath:F2} м";
            }
            else
            {

                // The body stays at its last position, and both texts keep their final values.
                isMoving = false;
            }
        }
    }

    /// <summary>
    /// Checks run in order and return at the first failure after writing a message into that field.
    /// No state changes on failure, so a running movement continues with its old values.
    /// </summary>
    public void StartMovement()
    {
        // проверка начальной скорости
        if (!float.TryParse(startSpeed.text, out float newSpeed) || newSpeed < 0)
        {

            // Unlike A and B, the starting speed must not be negative.
            startSpeed.text =
                "Ошибка ввода скорости!";
            return;
        }

        // проверка A
        if (!float.TryParse(startA.text, out float newAccelerationA))
        {

            startA.text =
                "Ошибка ввода A!";
            return;
        }

        // проверка B
        if (!float.TryParse(startB.text, out float newAccelerationB))
        {

            startB.text =
                "Ошибка ввода B!";
            return;
        }

        // проверка времени
        if (!float.TryParse(startTime.text, out float newTime) || newTime <= 0)
        {

            startTime.text =
                "Ошибка ввода времени!";
            return;
        }

        // проверка радиуса
        if (!float.TryParse(startRadius.text, out float newRadius) || newRadius <= 0)
        {

            startRadius.text =
                "Ошибка ввода радиуса!";
            return;
        }

        // проверка угла наклона траектории
        if (!float.TryParse(startAngle.text, out float newPhi) || newPhi <= 0 || newPhi >= 90)
        {

            // The open range 0–90 keeps tan and cos in step and path finite and positive.
            startAngle.text =
                "Ошибка ввода угла!";
            return;
        }

        // Values are stored only after every check has passed.
        speed = newSpeed;
        accelerationA = newAccelerationA;
        accelerationB = newAccelerationB;
        time = newTime;
        radius = newRadius;
        phi = newPhi;

        // перевод угла в радианы
        float phiRad = phi * Mathf.Deg2Rad;

        // шаг по высоте
        step =
            Mathf.Tan(phiRad) *
            (2 * Mathf.PI * radius);

        // запуск 
        isMoving = true;

        // сброс времени
        elapsedTime = 0;

        // сброс угла
        angle = 0;

        // сброс пройденного пути
        totalPath = 0;

        // вернуть в стартовую позицию
        plane.position = startPosition;

        // Both texts are reset now because the first Update frame writes them only after a step.
        timeText.text =
            "Время: 0.00 с";

        pathText.text =
            "Пройденный путь: 0.00 м";
    }

    /// <summary>
    /// Clears only the flag; position, angle and path stay, but StartMovement resets them instead
    /// of resuming.
    /// </summary>
    public void StopMovement()
    {

        isMoving = false;
    }
}
