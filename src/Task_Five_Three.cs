/*
 * Simulates uniformly accelerated motion along X, Y and Z. StartMovement parses start coordinates,
 * accelerations and start velocities from the input fields and arms the run. Update then advances
 * the clock each frame, moves the car by that frame's step and refreshes the speed, path and
 * coordinate labels. StopMovement halts the run and puts the car back at its scene position.
 */
using UnityEngine;
using TMPro;

public class Task_Five_Three : MonoBehaviour
{
    [SerializeField] private TMP_InputField velocityInputX;
    [SerializeField] private TMP_InputField velocityInputY;
    [SerializeField] private TMP_InputField velocityInputZ;
    [SerializeField] private TMP_InputField coordinateInputX;
    [SerializeField] private TMP_InputField coordinateInputY;
    [SerializeField] private TMP_InputField coordinateInputZ;
    [SerializeField] private TMP_InputField boostInputX;
    [SerializeField] private TMP_InputField boostInputY;
    [SerializeField] private TMP_InputField boostInputZ;
    [SerializeField] private TextMeshProUGUI pathText;
    [SerializeField] private TextMeshProUGUI timeText;
    [SerializeField] private TextMeshProUGUI speedTextX;
    [SerializeField] private TextMeshProUGUI speedTextY;
    [SerializeField] private TextMeshProUGUI speedTextZ;
    [SerializeField] private TextMeshProUGUI coordinateTextX;
    [SerializeField] private TextMeshProUGUI coordinateTextY;
    [SerializeField] private TextMeshProUGUI coordinateTextZ;
    [SerializeField] private Transform car;

    private float velocityStartX, velocityStartY, velocityStartZ;
    private float coordinateStartX, coordinateStartY, coordinateStartZ;
    private float boostX, boostY, boostZ;
    private float time = 0f;
    private bool isMoving = false;
    private Vector3 startPosition;
    /// <summary>
    /// Path length per axis is a sum of absolute frame steps, so moving back along an axis still
    /// adds to it.
    /// </summary>
    private float totalPathX = 0f, totalPathY = 0f, totalPathZ = 0f;
    void Start()
    {
        startPosition = car.position;
    }

    void Update()
    {
        if (isMoving)
        {
            // The clock advances first, so each frame's step uses the velocity at the end of that
            // frame.
            time += Time.deltaTime;

            // v = v0 + a·t per axis, e.g. v0 = 2, a = 1, t = 3 gives 5.
            float velX = velocityStartX + boostX * time;
            float velY = velocityStartY + boostY * time;
            float velZ = velocityStartZ + boostZ * time;

            float deltaPathX = velX * Time.deltaTime;
            float deltaPathY = velY * Time.deltaTime;
            float deltaPathZ = velZ * Time.deltaTime;

            // With v0 = 2 and a = -1 the steps turn negative after t = 2, yet the totals keep
            // growing.
            totalPathX += Mathf.Abs(deltaPathX);
            totalPathY += Mathf.Abs(deltaPathY);
            totalPathZ += Mathf.Abs(deltaPathZ);

            // Closed form x0 + v0·t + a·t²/2, e.g. x0 = 1, v0 = 2, a = 1, t = 2 gives 7; it is
            // computed independently of the car's transform.
            float positionX = coordinateStartX + velocityStartX * time + (boostX * time * time) / 2;
            float positionY = coordinateStartY + velocityStartY * time + (boostY * time * time) / 2;
            float positionZ = coordinateStartZ + velocityStartZ * time + (boostZ * time * time) / 2;

            // Translate with three floats moves in the car's local space, so the axes follow its
            // rotation.
            car.Translate(deltaPathX, deltaPathY, deltaPathZ);

            timeText.text = $"{time:F}";
            pathText.text = $"X: {totalPathX:F}, Y: {totalPathY:F}, Z: {totalPathZ:F}";
            speedTextX.text = $"Vx: {velX:F}";
            speedTextY.text = $"Vy: {velY:F}";
            speedTextZ.text = $"Vz: {velZ:F}";
            coordinateTextX.text = $"X: {positionX:F}";
            coordinateTextY.text = $"Y: {positionY:F}";
            coordinateTextZ.text = $"Z: {positionZ:F}";
        }
    }

    /// <summary>
    /// Groups are checked in the order coordinates, acceleration, velocity. The first failure
    /// returns before any field changes, leaving the current run as it is.
    /// </summary>
    public void StartMovement()
    {
        // Проверка корректности ввода координат
        if (!float.TryParse(coordinateInputX.text, out float newCoordinateStartX) ||
            !float.TryParse(coordinateInputY.text, out float newCoordinateStartY) ||
            !float.TryParse(coordinateInputZ.text, out float newCoordinateStartZ))
        {
            coordinateTextX.text = "Ошибка ввода координат!";
            coordinateTextY.text = "Ошибка ввода координат!";
            coordinateTextZ.text = "Ошибка ввода координат!";
            return;
        }

        // Проверка корректности ввода ускорения
        if (!float.TryParse(boostInputX.text, out float newBoostX) ||
            !float.TryParse(boostInputY.text, out float newBoostY) ||
            !float.TryParse(boostInputZ.text, out float newBoostZ))
        {
            // The message replaces the acceleration inputs' own text, so they must be retyped
            // before the next start can parse.
            boostInputX.text = "Ошибка ввода ускорения!";
            boostInputY.text = "Ошибка ввода ускорения!";
            boostInputZ.text = "Ошибка ввода ускорения!";
            return;
        }

        // Проверка корректности ввода начальной скорости
        if (float.TryParse(velocityInputX.text, out float newVelocityStartX) &&
            float.TryParse(velocityInputY.text, out float newVelocityStartY) &&
            float.TryParse(velocityInputZ.text, out float newVelocityStartZ))
        {
            coordinateStartX = newCoordinateStartX;
            coordinateStartY = newCoordinateStartY;
            coordinateStartZ = newCoordinateStartZ;
            boostX = newBoostX;
            boostY = newBoostY;
            boostZ = newBoostZ;
            velocityStartX = newVelocityStartX;
            velocityStartY = newVelocityStartY;
            velocityStartZ = newVelocityStartZ;
            // Restarting the clock and totals restarts the formulas at t = 0; the car is not moved
            // to the entered coordinates.
            time = 0;
            totalPathX = 0f;
            totalPathY = 0f;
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
        // Time, totals and labels keep their last values until the next successful start.
        car.position = startPosition;
    }
}
