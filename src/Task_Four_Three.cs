/*
 * Simulates uniformly accelerated motion in the X–Z plane. StartMovement parses start coordinates,
 * accelerations and start velocities in that order and arms the run only when all of them parse.
 * Update advances the clock, moves the car by the current frame step and shows speed, accumulated
 * path and closed-form coordinates. StopMovement halts the run and returns the car to the position
 * saved in Start.
 */
using UnityEngine;
using TMPro;

public class Task_Four_Three : MonoBehaviour
{
    [SerializeField] private TMP_InputField velocityInputX;
    [SerializeField] private TMP_InputField velocityInputZ;
    [SerializeField] private TMP_InputField coordinateInputX;
    [SerializeField] private TMP_InputField coordinateInputZ;
    [SerializeField] private TMP_InputField boostInputX;
    [SerializeField] private TMP_InputField boostInputZ;
    [SerializeField] private TextMeshProUGUI pathText;
    [SerializeField] private TextMeshProUGUI timeText;
    [SerializeField] private TextMeshProUGUI speedTextX;
    [SerializeField] private TextMeshProUGUI speedTextZ;
    [SerializeField] private TextMeshProUGUI coordinateTextX;
    [SerializeField] private TextMeshProUGUI coordinateTextZ;
    [SerializeField] private Transform car;

    // Начальные значения
    private float velocityStartX, velocityStartZ;
    private float coordinateStartX, coordinateStartZ;
    private float boostX, boostZ;
    private float time = 0f;
    private bool isMoving = false;
    private Vector3 startPosition;

    // Общий пройденный путь
    private float totalPathX = 0f, totalPathZ = 0f;

    void Start()
    {
        startPosition = car.position;
    }

    void Update()
    {
        if (isMoving)
        {
            // Advancing the clock first makes each step use the velocity at the frame's end, e.g.
            // v0 = 1 and a = 2 at t = 1.5 give v = 4.
            time += Time.deltaTime;

            // Расчет текущей скорости
            float velX = velocityStartX + boostX * time;
            float velZ = velocityStartZ + boostZ * time;

            // Пройденный путь на текущем кадре
            float deltaPathX = velX * Time.deltaTime;
            float deltaPathZ = velZ * Time.deltaTime;

            // Суммируем пройденный путь
            totalPathX += Mathf.Abs(deltaPathX);
            totalPathZ += Mathf.Abs(deltaPathZ);

            // Обновляем координаты
            float positionX = coordinateStartX + velocityStartX * time + (boostX * time * time) / 2;
            float positionZ = coordinateStartZ + velocityStartZ * time + (boostZ * time * time) / 2;

            // Перемещение объекта
            car.Translate(deltaPathX, 0, deltaPathZ);

            // Обновляем интерфейс
            timeText.text = $"{time:F}";
            // Totals are absolute sums, so with v0 = 2 and a = -1 the shown path keeps rising
            // after the velocity turns negative at t = 2.
            pathText.text = $"X: {totalPathX:F}, Z: {totalPathZ:F}";
            speedTextX.text = $"Vx: {velX:F}";
            speedTextZ.text = $"Vz: {velZ:F}";
            // Coordinates come from x0 + v0·t + a·t²/2 rather than from the car's transform, e.g.
            // x0 = 0, v0 = 1, a = 2, t = 2 gives 6.
            coordinateTextX.text = $"X: {positionX:F}";
            coordinateTextZ.text = $"Z: {positionZ:F}";
        }
    }

    /// <summary>
    /// The first failing group returns before any field is written, so an earlier run keeps its
    /// values and keeps moving.
    /// </summary>
    public void StartMovement()
    {
        // Проверка корректности ввода координат
        if (!float.TryParse(coordinateInputX.text, out float newCoordinateStartX) ||
            !float.TryParse(coordinateInputZ.text, out float newCoordinateStartZ))
        {
            coordinateTextX.text = "Ошибка ввода координат!";
            coordinateTextZ.text = "Ошибка ввода координат!";
            return;
        }

        // Проверка корректности ввода ускорения
        if (!float.TryParse(boostInputX.text, out float newBoostX) ||
            !float.TryParse(boostInputZ.text, out float newBoostZ))
        {
            // The message overwrites the acceleration inputs themselves, so they must be
            // re-entered before the next start parses.
            boostInputX.text = "Ошибка ввода ускорения!";
            boostInputZ.text = "Ошибка ввода ускорения!";
            return;
        }

        // Проверка корректности ввода начальной скорости
        if (float.TryParse(velocityInputX.text, out float newVelocityStartX) &&
            float.TryParse(velocityInputZ.text, out float newVelocityStartZ))
        {
            coordinateStartX = newCoordinateStartX;
            coordinateStartZ = newCoordinateStartZ;
            boostX = newBoostX;
            boostZ = newBoostZ;
            velocityStartX = newVelocityStartX;
            velocityStartZ = newVelocityStartZ;
            // Only the clock and totals reset; the car is not moved to the entered coordinates.
            time = 0;
            totalPathX = 0f;
            totalPathZ = 0f;
            isMoving = true;
        }
        else
        {
            pathText.text = "Ошибка ввода скорости!";
        }
    }

    public void StopMovement()
    {
        isMoving = false;
        car.position = startPosition;
    }
}
