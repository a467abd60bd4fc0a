/*
 * Moves the car at a constant velocity in the X–Z plane. StartMovement reads both velocities and
 * starts the clock, Update steps the car and shows elapsed seconds and per-axis path, and
 * StopMovement halts it and restores the scene position.
 */
using UnityEngine;
using TMPro;

public class Task_Four_One : MonoBehaviour
{
    [SerializeField] private TMP_InputField velocityInputX;
    [SerializeField] private TMP_InputField velocityInputZ;
    [SerializeField] private TextMeshProUGUI pathText;
    [SerializeField] private TextMeshProUGUI timeText;
    [SerializeField] private Transform car;

    private float velocityX, velocityZ;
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

            // Path per axis is v·t from the clock and is signed, so a negative velocity shows a
            // negative path.
            float pathX = velocityX * time;
            float pathZ = velocityZ * time;

            // Движение по осям X и Z
            car.Translate(velocityX * Time.deltaTime, 0, velocityZ * Time.deltaTime);

            timeText.text = $"{time:F} сек";
            pathText.text = $"X: {pathX:F} м, Z: {pathZ:F} м";
        }
    }

    public void StartMovement()
    {
        // Both values must parse; otherwise nothing changes and a running simulation continues.
        if (float.TryParse(velocityInputX.text, out float newVelocityX) &&
            float.TryParse(velocityInputZ.text, out float newVelocityZ))
        {
            velocityX = newVelocityX;
            velocityZ = newVelocityZ;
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
