/*
 * Moves the car at constant velocity in the X–Z plane from entered start coordinates.
 * StartMovement validates the coordinates and then the velocities, and starts the clock only if
 * all four values parse. Update moves the car and shows time, signed path and current coordinates.
 * StopMovement halts the run and restores the scene position.
 */
using UnityEngine;
using TMPro;

public class Task_Four_Two : MonoBehaviour
{
    [SerializeField] private TMP_InputField velocityInputX;
    [SerializeField] private TMP_InputField velocityInputZ;
    [SerializeField] private TMP_InputField coordinateInputX;
    [SerializeField] private TMP_InputField coordinateInputZ;
    [SerializeField] private TextMeshProUGUI pathText;
    [SerializeField] private TextMeshProUGUI timeText;
    [SerializeField] private TextMeshProUGUI coordinateTextX;
    [SerializeField] private TextMeshProUGUI coordinateTextZ;
    [SerializeField] private Transform car;

    private float velocityX, velocityZ;
    private float coordinateStartX, coordinateStartZ;
    private float time = 0f;
    private bool isMoving = false;
    private Vector3 startPosition;

    void Start()
    {
        startPosition = car.position;
    }

    void Update()
    {
        if (isMoving)
        {
            time += Time.deltaTime;

            // Path is recomputed as v·t from the clock, so it is signed, e.g. v = -2, t = 3 gives
            // -6.
            float pathX = velocityX * time;
            float pathZ = velocityZ * time;

            // The shown coordinate is start plus path, e.g. start 10 and path -6 give 4,
            // independent of where the car actually is.
            float positionX = coordinateStartX + pathX;
            float positionZ = coordinateStartZ + pathZ;
            car.Translate(velocityX * Time.deltaTime, 0, velocityZ * Time.deltaTime);
            
            timeText.text = $"{time:F} сек";
            pathText.text = $"X: {pathX:F} м, Z: {pathZ:F} м";
            coordinateTextX.text = $"X: {positionX:F}";
            coordinateTextZ.text = $"Z: {positionZ:F}";
        }
    }

    public void StartMovement()
    {
        // Проверка корректности ввода координат
        if (!float.TryParse(coordinateInputX.text, out float newCoordinateStartX) ||
            !float.TryParse(coordinateInputZ.text, out float newCoordinateStartZ))
        {
            // Returning here skips the velocity check, so only the coordinate error is shown.
            coordinateTextX.text = "Ошибка ввода координат!";
            coordinateTextZ.text = "Ошибка ввода координат!";
            return;
        }

        if (float.TryParse(velocityInputX.text, out float newVelocityX) &&
            float.TryParse(velocityInputZ.text, out float newVelocityZ))
        {
            coordinateStartX = newCoordinateStartX;
            coordinateStartZ = newCoordinateStartZ;
            velocityX = newVelocityX;
            velocityZ = newVelocityZ;
            // Only the clock resets; the car is not moved to the entered coordinates.
            time = 0;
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
