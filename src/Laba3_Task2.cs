/*
 * Moves an object in the Y–Z plane using the same cubic law on two axes: Z uses A and B, Y uses C
 * and D, both as kτ²/2 + mτ³/6 with τ = elapsedTime − t1. StartMovement checks the coefficients
 * and 0 < t1 < t3 < t2, stores them and resets the object. Update moves it while elapsedTime is
 * within [t1, t2] and stops after t2. From t3 on, every frame recomputes the path and the per-axis
 * speed and acceleration at t3. The path integrates the magnitude of the combined velocity, not a
 * single axis.
 */
using TMPro;
using UnityEngine;

public class Laba3_Task2 : MonoBehaviour
{
    [SerializeField] private TMP_InputField AInput;                    // Ввод для A
    [SerializeField] private TMP_InputField BInput;                    // Ввод для B
    [SerializeField] private TMP_InputField CInput;                    // Ввод для C
    [SerializeField] private TMP_InputField DInput;                    // Ввод для D

    [SerializeField] private TMP_InputField t1_Input;                  // Ввод t1
    [SerializeField] private TMP_InputField t2_Input;                  // Ввод t2
    [SerializeField] private TMP_InputField t3_Input;                  // Ввод t3

    [SerializeField] private TextMeshProUGUI PathText;                 // Путь
    [SerializeField] private TextMeshProUGUI SpeedTextZ;               // Скорость по Z
    [SerializeField] private TextMeshProUGUI SpeedTextY;               // Скорость по Y
    [SerializeField] private TextMeshProUGUI BoostTextZ;               // Ускорение по Z
    [SerializeField] private TextMeshProUGUI BoostTextY;               // Ускорение по Y

    [SerializeField] private Transform objectTransform;                // Объект

    // Коэффициенты
    private float A;
    private float B;
    private float C;
    private float D;

    // Время для движения
    private float t1;
    private float t2;
    private float t3;

    /// <summary>
    /// Counted from StartMovement; the object stays still until this reaches t1.
    /// </summary>
    private float elapsedTime;                                        // Прошедшее время
    private Vector3 startPosition;                                     // Начальная позиция
    private bool isMoving = false;

    private void Start()
    {
        // Сохраняем начальную позицию
        startPosition = objectTransform.position;
    }

    private void Update()
    {
        if (isMoving)
        {
            elapsedTime += Time.deltaTime;
            // Negative before t1, but it is only used inside the branch below, which requires
            // elapsedTime ≥ t1.
            float adjustedTime = elapsedTime - t1;

            // Ускоренное движение
            if (elapsedTime >= t1 && elapsedTime <= t2)
            {
                // Example: A = 2, B = 0, C = 0, D = 6 and τ = 1 give z = 1 and y = 1.
                float z = A * Mathf.Pow(adjustedTime, 2) / 2 + B * Mathf.Pow(adjustedTime, 3) / 6;
                float y = C * Mathf.Pow(adjustedTime, 2) / 2 + D * Mathf.Pow(adjustedTime, 3) / 6;

                // X stays at the start value; only Y and Z change.
                objectTransform.position = startPosition + new Vector3(0f, y, z);
            }
            else if (elapsedTime >= t2)
            {
                // The object keeps its last position, and the t3 block still runs in this frame.
                isMoving = false;
            }

            // Вычисление данных при t3
            if (elapsedTime >= t3)
            {
                float t3_adjusted = t3 - t1;
                float t2_adjusted = t2 - t1;

                // Both values are positive for any input that StartMovement accepted.
                if (t3_adjusted > 0 && t2_adjusted > 0)
                {
                    // Расчет пройденного пути от t1 до t3
                    int steps = 1000;
                    // Left Riemann sum over 1000 slices from 0 to t3 − t1.
                    float stepSize = t3_adjusted / steps;
                    float totalPath = 0f;

                    for (int i = 0; i < steps; i++)
                    {
                        float time = i * stepSize;
                        float speedZ = A * time + (B * Mathf.Pow(time, 2)) / 2;
                        float speedY = C * time + (D * Mathf.Pow(time, 2)) / 2;

                        // Speed magnitude √(vz² + vy²); e.g. vz = 3 and vy = 4 add 5 per unit of
                        // time.
                        totalPath += Mathf.Sqrt(speedZ * speedZ + speedY * speedY) * stepSize;
                    }

                    // Подсчет для t3
                    float speedZAtT3 = A * t3_adjusted + (B * Mathf.Pow(t3_adjusted, 2)) / 2;
                    float speedYAtT3 = C * t3_adjusted + (D * Mathf.Pow(t3_adjusted, 2)) / 2;
                    float boostZ = A + B * t3_adjusted;
                    // Each axis's acceleration is the derivative of its speed: constant term plus
                    // slope times τ.
                    float boostY = C + D * t3_adjusted;

                    // Вывод результатов на UI
                    PathText.text = $"{totalPath:F2}";
                    SpeedTextZ.text = $"Z: {speedZAtT3:F2}";
                    SpeedTextY.text = $"Y: {speedYAtT3:F2}";
                    BoostTextZ.text = $"Z: {boostZ:F2}";
                    BoostTextY.text = $"Y: {boostY:F2}";
                }
            }
        }
    }

    public void StartMovement()
    {
        // Проверка корректности ввода
        if (!float.TryParse(AInput.text, out float newA) || !float.TryParse(BInput.text, out float newB) ||
            !float.TryParse(CInput.text, out float newC) || !float.TryParse(DInput.text, out float newD))
        {
            // Coefficient errors go only to the console; the fields keep their text, unlike the
            // time fields below.
            Debug.Log("Ошибка ввода A, B, C или D!");
            return;
        }

        if (!float.TryParse(t1_Input.text, out float newT1) || newT1 <= 0)
        {
            t1_Input.text = "Ошибка ввода t1!";
            return;
        }

        if (!float.TryParse(t2_Input.text, out float newT2) || newT2 <= 0 || newT2 <= newT1)
        {
            t2_Input.text = "Ошибка ввода t2!";
            return;
        }

        // t3 must fall strictly inside the accelerated interval (t1, t2).
        if (!float.TryParse(t3_Input.text, out float newT3) || newT3 <= 0 || newT3 <= newT1 || newT3 >= newT2)
        {
            t3_Input.text = "Ошибка ввода t3!";
            return;
        }

        A = newA;
        B = newB;
        C = newC;
        D = newD;
        t1 = newT1;
        t2 = newT2;
        t3 = newT3;

        // Запуск движения
        isMoving = true;
        elapsedTime = 0f;

        // The object returns to the position captured in Start; the result texts keep their old
        // values until t3.
        objectTransform.position = startPosition;
    }

    public void StopMovement()
    {
        // The object stays where it stopped.
        isMoving = false;
    }
}
