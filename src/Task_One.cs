/*
 * Moves the car forward along its local Z axis at a constant entered speed, showing elapsed
 * seconds and path v·t until StopMovement returns it to its scene position.
 */
using TMPro;
using UnityEngine;

public class Task_One : MonoBehaviour
{
    [SerializeField] private TMP_InputField velocityInput;
    [SerializeField] private TextMeshProUGUI pathText;
    [SerializeField] private TextMeshProUGUI timeText;
    [SerializeField] private Transform car;

    private float velocity;
    private float time = 0;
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
            // Path comes from the clock, not from the car, so v = 5 after 2 s shows 10.
            float path = velocity * time;

            car.Translate(0, 0, velocity * Time.deltaTime);
            
            timeText.text = $"{time:F} сек";
            pathText.text = $"{path:F} м";
        }
    }

    public void StartMovement()
    {
        // On a parse failure the previous run, if any, keeps going.
        if (float.TryParse(velocityInput.text, out float newVelocity))
        {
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
        car.position = startPosition;
    }
}
