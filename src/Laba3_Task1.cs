/*
 * Moves the airplane along Z while its acceleration grows linearly: between t1 and t2 the
 * acceleration is A + B·τ, where τ = elapsedTime − t1, so the offset is Aτ²/2 + Bτ³/6.
 * StartMovement checks that 0 < t1 < t3 < t2, stores the values and restarts from startPosition.
 * Update advances elapsedTime, places the plane inside [t1, t2] and stops after t2. Once
 * elapsedTime reaches t3, every frame recomputes the path, speed and acceleration at t3 and writes
 * them to the texts.
 */
using TMPro;
using UnityEngine;

public class Laba3_Task1 : MonoBehaviour
{
    [SerializeField] private TMP_InputField AInput;                     // Ввод коэффициента A
    [SerializeField] private TMP_InputField BInput;                     // Ввод коэффициента В
    [SerializeField] private TMP_InputField t1_Input;                   // Ввод времени начала равноускоренного
    [SerializeField] private TMP_InputField t2_Input;                   // Ввод времени конеца равноускоренного
    [SerializeField] private TMP_InputField t3_Input;                   // Ввод времени для рассчета

    [SerializeField] private TextMeshProUGUI PathText;                  // Путь
    [SerializeField] private TextMeshProUGUI SpeedText;                 // Скорость
    [SerializeField] private TextMeshProUGUI BoostText;                 // Ускорение

    [SerializeField] private Transform airplane;                        // Самолет

    /// <summary>
    /// Counted from StartMovement, including the stretch before t1 when the plane stays at its
    /// start.
    /// </summary>
    private float elapsedTime;                                          // Общее время с начала запуска
    /// <summary>
    /// τ, the time since t1; e.g. t1 = 2 and an elapsedTime of 3.5 give 1.5.
    /// </summary>
    private float movingTime;                                           // Время с момента начала движения
    private Vector3 startPosition;                                      // Начальная позиция самолета

    // Переменные для хранения введенных значений
    private float A;
    private float B;

    private float t1;
    private float t2;
    private float t3;

    private bool isMoving = false;

    private void Start()
    {
        // Сохраняем начальную позицию
        startPosition = airplane.position;
    }
    private void Update()
    {
        if (isMoving)
        {
            elapsedTime += Time.deltaTime;

            // Рассчитываем путь если объект находится в ускоренном участке
            if (elapsedTime >= t1 && elapsedTime <= t2)
            {
                movingTime = elapsedTime - t1;

                // With A = 2, B = 6 and τ = 1 this gives 2·1/2 + 6·1/6 = 2 units along Z.
                float path = A * Mathf.Pow(movingTime, 2) / 2 + B * Mathf.Pow(movingTime, 3) / 6;
                airplane.position = startPosition + new Vector3(0, 0, path);
            }
            else if (elapsedTime >= t2)
            {
                // The plane keeps its last position; the t3 block below still runs in this frame.
                isMoving = false;
            }

            // Рассчитываем пройденный путь, скорость и ускорение в момент t3
            if (elapsedTime >= t3)
            {
                float t2_elapsedTime = t2 - t1;
                float t3_elapsedTime = t3 - t1;

                // StartMovement already ensures t1 < t3 < t2, so both differences are positive for
                // values it accepted.
                if (t3_elapsedTime > 0 && t2_elapsedTime > 0)
                {
                    // Рассчитываем путь от t1 до t3 методом интегрирования
                    int steps = 10000;
                    // Left Riemann sum of |v| over 10000 slices from 0 to t3 − t1; the absolute
                    // value counts backward motion as distance too.
                    float stepSize = t3_elapsedTime / steps;
                    float totalPath = 0f;

                    for (int i = 0; i < steps; i++)
                    {
                        float time = i * stepSize;
                        // Speed is the derivative of the position formula: Aτ + Bτ²/2.
                        float speed = A * time + (B * Mathf.Pow(time, 2)) / 2;
                        totalPath += Mathf.Abs(speed) * stepSize;
                    }

                    // Вычисления для t3
                    float calculatedSpeed = A * t3_elapsedTime + (B * Mathf.Pow(t3_elapsedTime, 2)) / 2;
                    // Acceleration A + Bτ; e.g. A = 2, B = 6 and τ = 0.5 give 5.
                    float calculatedBoost = A + B * t3_elapsedTime;

                    // Вывод данных на UI
                    PathText.text = $"{totalPath:F2}";
                    SpeedText.text = $"{calculatedSpeed:F2}";
                    // Acceleration is rounded to a whole number, while path and speed show two
                    // decimals.
                    BoostText.text = $"{calculatedBoost:F0}";
                }
            }
        }
    }

    /// <summary>
    /// Each failed field has its error text written into that field, and the method returns;
    /// nothing is stored until all five pass.
    /// </summary>
    public void StartMovement()
    {
        // Проверяем корректность ввода
        if (!float.TryParse(AInput.text, out float newA))
        {
            AInput.text = "Ошибка ввода A!";
            return;
        }

        if (!float.TryParse(BInput.text, out float newB))
        {
            BInput.text = "Ошибка ввода В!";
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

        // t3 must lie strictly between t1 and t2; e.g. with t1 = 1 and t2 = 5, a t3 of 3 is
        // accepted and 5 is rejected.
        if (!float.TryParse(t3_Input.text, out float newT3) || newT3 <= 0 || newT3 <= newT1 || newT3 >= newT2)
        {
            t3_Input.text = "Ошибка ввода t3!";
            return;
        }

        A = newA;
        B = newB;
        t1 = newT1;
        t2 = newT2;
        t3 = newT3;

        // Перемещаем самолет
        isMoving = true;
        elapsedTime = 0f;
        movingTime = 0f;
        // Puts the plane back at the spot captured in Start; the result texts keep their old
        // values until t3 is reached again.
        airplane.position = startPosition;
    }

    // Остановка движения
    public void StopMovement()
    {
        // The plane stays where it stopped; the next StartMovement moves it back to startPosition.
        isMoving = false;
    }
}
