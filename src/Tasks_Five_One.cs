/*
 * Moves the car at constant velocity along X, Y and Z in its local space. StartMovement reads
 * three velocities and starts the clock only if all of them parse, Update steps the car and shows
 * time and signed per-axis path v·t, and StopMovement halts it and restores the scene position.
 */
using UnityEngine;
using TMPro;

public class Tasks_Five_One : MonoBehaviour
{
    [SerializeField] private TMP_InputField velocityInputX;
    [SerializeField] private TMP_InputField velocityInputY;
    [SerializeField] private TMP_InputField velocityInputZ;
    [SerializeField] private TextMeshProUGUI pathText;
    [SerializeField] private TextMeshProUGUI timeText;
    [SerializeField] private Transform car;

    private float velocityX, velocityY, velocityZ;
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
            // Paths are recomputed from the clock each frame, e.g. velocity (1, 0, -2) after 3 s
            // shows X=3, Y=0, Z=-6.
            float pathX = velocityX * time;
            float pathY = velocityY * time;
            float pathZ = velocityZ * time;

            car.Translate(velocityX * Time.deltaTime, velocityY * Time.deltaTime, velocityZ * Time.deltaTime);

            timeText.text = $"{time:F} сек";
            pathText.text = $"X={pathX:F}, Y={pathY:F}, Z={pathZ:F}";
        }
    }

    public void StartMovement()
    {
        if (float.TryParse(velocityInputX.text, out float newVelocityX) &&
            float.TryParse(velocityInputY.text, out float newVelocityY) &&
            float.TryParse(velocityInputZ.text, out float newVelocityZ))
        {
            velocityX = newVelocityX;
            velocityY = newVelocityY;
            velocityZ = newVelocityZ;
            // The car is not repositioned, so a restart continues from where it is.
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
