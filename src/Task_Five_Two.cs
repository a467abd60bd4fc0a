/*
 * Simulates constant-velocity motion along X, Y and Z from entered start coordinates.
 * StartMovement validates the coordinates and then the velocities, and only when both succeed does
 * it store them and start the clock. Update moves the car each frame and shows elapsed time, path
 * and current coordinates. StopMovement halts the run and returns the car to the position it had
 * when the scene started.
 */
using UnityEngine;
using TMPro;

public class Task_Five_Two : MonoBehaviour
{
    [SerializeField] private TMP_InputField velocityInputX;
    [SerializeField] private TMP_InputField velocityInputY;
    [SerializeField] private TMP_InputField velocityInputZ;
    [SerializeField] private TMP_InputField coordinateInputX;
    [SerializeField] private TMP_InputField coordinateInputY;
    [SerializeField] private TMP_InputField coordinateInputZ;
    [SerializeField] private TextMeshProUGUI pathText;
    [SerializeField] private TextMeshProUGUI timeText;
    [SerializeField] private TextMeshProUGUI coordinateTextX;
    [SerializeField] private TextMeshProUGUI coordinateTextY;
    [SerializeField] private TextMeshProUGUI coordinateTextZ;
    [SerializeField] private Transform car;

    private float velocityX, velocityY, velocityZ;
    private float coordinateStartX, coordinateStartY, coordinateStartZ;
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

            // Path is the signed displacement v·t, recomputed from the clock rather than summed,
            // e.g. v = -3, t = 2 gives -6.
            float pathX = velocityX * time;
            float pathY = velocityY * time;
            float pathZ = velocityZ * time;

            // Coordinate is start plus path, so with start 4 and path -6 the label shows -2.
            float positionX = coordinateStartX + pathX;
            float positionY = coordinateStartY + pathY;
            float positionZ = coordinateStartZ + pathZ;

            // The car moves by v·Δt in its local space; the labels come from the formulas, not
            // from its transform.
            car.Translate(velocityX * Time.deltaTime, velocityY * Time.deltaTime, velocityZ * Time.deltaTime);
            
            timeText.text = $"{time:F}";
            pathText.text = $"X={pathX:F}, Y={pathY:F}, Z={pathZ:F}";
            coordinateTextX.text = $"X: {positionX:F}";
            coordinateTextY.text = $"Y: {positionY:F}";
            coordinateTextZ.text = $"Z: {positionZ:F}";
        }
    }

    /// <summary>
    /// Coordinate errors return before the velocities are read, and nothing is stored unless both
    /// groups parse.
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

        if (float.TryParse(velocityInputX.text, out float newVelocityX) &&
            float.TryParse(velocityInputY.text, out float newVelocityY) &&
            float.TryParse(velocityInputZ.text, out float newVelocityZ))
        {
            coordinateStartX = newCoordinateStartX;
            coordinateStartY = newCoordinateStartY;
            coordinateStartZ = newCoordinateStartZ;
            velocityX = newVelocityX;
            velocityY = newVelocityY;
            velocityZ = newVelocityZ;
            // Only the clock resets; the car starts from wherever it currently is.
            time = 0;
            isMoving = true;
        }
        else
        {
            // If a run is still moving, Update overwrites this message on the next frame.
            pathText.text = "Ошибка ввода скорости!";
        }
    }

    public void StopMovement()
    {
        isMoving = false;
        car.position = startPosition;
    }
}
