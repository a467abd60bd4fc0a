/*
 * Simulates uniformly accelerated motion along the car's local Z axis. StartMovement checks the
 * coordinate, acceleration and velocity in that order and starts only when all of them parse.
 * Update advances the clock, moves the car by the frame step and shows time, accumulated distance,
 * current speed and the closed-form coordinate.
 */
using TMPro;
using UnityEngine;

public class Task_Three : MonoBehaviour
{
    [SerializeField] private TMP_InputField velocityInput;
    [SerializeField] private TMP_InputField coordinateInput;
    [SerializeField] private TMP_InputField boostInput;

    [SerializeField] private TextMeshProUGUI pathText;
    [SerializeField] private TextMeshProUGUI timeText;
    [SerializeField] private TextMeshProUGUI speedText;
    [SerializeField] private TextMeshProUGUI coordinateText;
    [SerializeField] private Transform car;

    private float velocityStart;
    private float time = 0;
    private float coordinateStart;
    private float boost;
    private bool isMoving = false;
    private Vector3 startPosition;
    private float totalPath = 0f;

    void Start()
    {
        startPosition = car.position;
    }

    void Update()
    {
        if (isMoving)
        {
            time += Time.deltaTime;
            
            float velocity = velocityStart + boost * time;
            // Absolute steps make totalPath a distance: with v0 = 2 and a = -1 the speed turns
            // negative after 2 s, yet the total still grows.
            float deltaPath = Mathf.Abs(velocity * Time.deltaTime);
            totalPath += deltaPath;

            // Координаты
            float position = coordinateStart + velocityStart * time + (boost * (time * time)) / 2;

            car.Translate(0, 0, velocity * Time.deltaTime);

            timeText.text = $"{time:F} сек";
            pathText.text = $"{totalPath:F} м";
            speedText.text = $"{velocity:F} м/c";
            coordinateText.text = $"{position:F}";
        }
    }

    public void StartMovement()
    {
        if (!float.TryParse(coordinateInput.text, out float newCoordinateStart))
        {
            coordinateText.text = "Ошибка ввода координаты!";
            return;
        }

        if (!float.TryParse(boostInput.text, out float newBoost))
        {
            // The error replaces the acceleration input's own text, which must be retyped before
            // it parses.
            boostInput.text = "Ошибка ввода ускорения!";
            return;
        }

        if (float.TryParse(velocityInput.text, out float newVelocityStart))
        {
            coordinateStart = newCoordinateStart;
            boost = newBoost;
            velocityStart = newVelocityStart;
            // The clock and distance restart; the car is not moved, so it continues from its
            // current place.
            time = 0;
            totalPath = 0f;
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
