/*
 * Moves a Transform along a helix around the vertical axis through its start position and shows
 * elapsed time, path length and coordinates. Speed along the circle changes linearly with time.
 * StartMovement checks the five input fields, stores the values, computes the rise per turn from
 * the incline angle and resets the run. Update then advances the body each frame until the entered
 * duration has passed. StopMovement only clears the running flag, so the next StartMovement
 * restarts from the start position instead of resuming.
 */
using UnityEngine;
using TMPro;

public class Laba4_Task2 : MonoBehaviour
{
    // Вводимы данные
    [SerializeField] private TMP_InputField startSpeed;
    [SerializeField] private TMP_InputField startAcceleration;
    [SerializeField] private TMP_InputField startTime;
    [SerializeField] private TMP_InputField startRadius;
    [SerializeField] private TMP_InputField startAngle;

    // Вывод данных
    [SerializeField] private TextMeshProUGUI timeText;
    [SerializeField] private TextMeshProUGUI pathText;
    [SerializeField] private TextMeshProUGUI coordText;

    /// <summary>
    /// Moved by writing its position directly each frame; its position at Start is the point the
    /// helix is built around.
    /// </summary>
    [SerializeField] private Transform plane;   // объект, который двигается

    // переменные
    private float speed, acceleration, time, radius, angle;
    /// <summary>
    /// Time since the last StartMovement; each running frame adds Time.deltaTime and then compares
    /// it against time to decide whether to continue.
    /// </summary>
    private float elapsedTime;
    private Vector3 startPosition;
    private bool isMoving = false;

    /// <summary>
    /// Accumulates distance along the helix, not straight-line displacement, so it keeps growing
    /// even when the body turns back.
    /// </summary>
    private float totalPath = 0f;
    /// <summary>
    /// Equals tan(phi)·2π·radius, so radius 1 and phi 45° give about 6.28 units of rise per full
    /// turn.
    /// </summary>
    private float step; // шаг по высоте за 1 оборот
    /// <summary>
    /// Kept in degrees and converted to radians where used; StartMovement only accepts values
    /// strictly between 0 and 90.
    /// </summary>
    private float phi; // угол наклона траектории
    private void Start()
    {
        // Captured once, so every restart returns the body to this point and circles around it.
        startPosition = plane.position;
    }

    void Update()
    {
        if (isMoving)
        {

            // The check comes before the step, so the run stops on the first frame after
            // elapsedTime has reached time.
            if (elapsedTime < time)
            {

                // прошедшее время
                float dt = Time.deltaTime;
                // Time is advanced before use, so the speed below is taken at the end of the
                // frame. For example, speed 2, acceleration 0.5 and elapsedTime 4 give 4 units/s.
                // The path grows by |v|·dt/cos phi, so phi 60° doubles the horizontal distance.
                // The angle grows by v/radius·dt, so a negative speed turns the body the other
                // way.
                elapsedTime += dt;

                // текущая скорость 
                float speedAtTime =
                    speed +
                    acceleration * elapsedTime;

                // пройденный путь по винтовой линии: горизонтальная скорость / cos φ
                totalPath += Mathf.Abs(speedAtTime) * Time.deltaTime / Mathf.Cos(phi * Mathf.Deg2Rad);

                // угловая скорость
                float angularSpeed = speedAtTime / radius;

                // обновление угла
                angle += angularSpeed * dt;

                // расчет координат
                float x = startPosition.x + radius * Mathf.Cos(angle);
                // At angle 0 the body sits radius units along +x from the start, so the first
                // frame moves it off the start point.
                float z = startPosition.z + radius * Mathf.Sin(angle);

                // высота
                float y = startPosition.y + step * (angle / (2 * Mathf.PI));

                // Итоговые координаты
                Vector3 newPos = new Vector3(x, y, z);

                // The height set above follows the accumulated angle, rising by step per full turn
                // of 2π, and it falls again if the angle decreases.
                plane.position = newPos;

                // вывод на экран
                timeText.text = $"{elapsedTime:F2} с";
                pathText.text = $"{totalPath:F2} м";
                coordText.text =
                    $"X={x:F2}, Y={y:F2}, Z={z:F2}";
            }
            else
            {

                // The body stays where the last frame put it, and the texts keep their last
                // values.
                isMoving = false;
            }
        }
    }

    /// <summary>
    /// The fields are checked in order, and the method stops at the first bad one, writing a
    /// message into that field. Nothing is stored or reset in that case, so a running movement
    /// keeps its old values. Parsing uses the current culture's number format, and any speed or
    /// acceleration passes, including zero and negative values.
    /// </summary>
    public void StartMovement()
    {
        // проверка скорости
        if (!float.TryParse(startSpeed.text, out float newSpeed))
        {

            startSpeed.text =
                "Ошибка ввода скорости!";
            return;
        }

        // проверка ускорения
        if (!float.TryParse(startAcceleration.text, out float newAcceleration))
        {

            startAcceleration.text =
                "Ошибка ввода ускорения!";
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

        // проверка угла
        if (!float.TryParse(startAngle.text, out float newPhi) || newPhi <= 0 || newPhi >= 90)
        {

            // Reached when the angle can't be parsed or lies outside the open range 0–90; that
            // range keeps tan and cos in step and path finite and positive.
            startAngle.text =
                "Ошибка ввода угла!";
            return;
        }

        // Fields are overwritten only after all five checks pass.
        speed = newSpeed;
        acceleration = newAcceleration;
        time = newTime;
        radius = newRadius;
        phi = newPhi;

        // перевод угла в радианы
        float phiRad = phi * Mathf.Deg2Rad;

        // вычисление шага
        step =
            Mathf.Tan(phiRad) *
            (2 * Mathf.PI * radius);

        // запуск движения
        isMoving = true;

        // сброс пройденного времени
        elapsedTime = 0;

        // сброс угла
        angle = 0;

        // сброс пройденного пути
        totalPath = 0;

        // возвращение в стартовую позицию
        plane.position = startPosition;

        // сброс вывода на экран
        timeText.text = "0.00 с";
        // coordText is not reset here and shows the previous run's coordinates until the first
        // frame updates it.
        pathText.text = "0.00 м";
    }

    /// <summary>
    /// Pauses Update only; StartMovement resets all state rather than continuing from here.
    /// </summary>
    public void StopMovement()
    {

        isMoving = false;
    }
}
