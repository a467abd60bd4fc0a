/*
 * Moves the car along its local Z axis at a constant entered speed and shows elapsed time, path
 * v·t and the coordinate start plus path, e.g. start 3, v = 2, t = 4 gives 11.
 */
using TMPro;
using UnityEngine;

public class Task_Two : MonoBehaviour
{
    [SerializeField] private TMP_InputField velocityInput;
    [SerializeField] private TMP_InputField coordinateInput;
    [SerializeField] private TextMeshProUGUI pathText;
    [SerializeField] private TextMeshProUGUI timeText;
    [SerializeField] private TextMeshProUGUI coordinateText;
    [SerializeField] private Transform car;

    private float velocity;
    private float time = 0;
    private float coordinateStart;
    private bool isMoving = false;
    private Vector3 startPosition;

    void Start()
    {
        startPosition = car.position;
        // Pre-fills coordinateStart from the field's initial text, ignoring the result; a failed
        // parse leaves it 0, though StartMovement parses again before any run.
        float.TryParse(coordinateInput.text, out coordinateStart);
    }

    void Update()
    {
        if (isMoving)
        {
            time += Time.deltaTime;
            float path = velocity * time;

            car.Translate(0, 0, velocity * Time.deltaTime);
            float coordinate = coordinateStart + path;
            
            timeText.text = $"{time:F} сек";
            pathText.text = $"{path:F} м";
            coordinateText.text = $"{coordinate:F}";
        }
    }

    public void StartMovement()
    {
        // A bad coordinate returns early, so the velocity is not checked and nothing changes.
        if (!float.TryParse(coordinateInput.text, out float newCoordinateStart))
        {
            coordinateText.text = "Ошибка ввода координаты!";
            return;
        }

        if (float.TryParse(velocityInput.text, out float newVelocity))
        {
            coordinateStart = newCoordinateStart;
            velocity = newVelocity;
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
        // Time and labels keep their last values until the next start.
        car.position = startPosition;
    }
}
