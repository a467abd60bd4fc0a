/*
 * Reads the mass, applied force and two piston areas when the button is pressed, compares the lift
 * force F·S2/S1 with the weight m·g, and animates the press only if the lift force is at least the
 * weight. Start records the starting positions and subscribes CalculateHydraulicLift to the
 * button. Each calculation first restores those positions, then sets isLifting, which Update
 * checks every frame to move the small piston down and the large piston and load up until
 * liftTimer passes liftDuration. Stop freezes time, and the next calculation sets it back to
 * normal speed.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Laba12_HydraulicPress : MonoBehaviour
{
    [Header("Ссылки на объекты поршней и груз")]
    public Transform smallPiston;
    public Transform largePiston;
    public Transform objectOnLargePiston;

    [Header("Скорость подъема")]
    public float liftSpeed = 0.5f;
    /// <summary>
    /// Seconds of motion per successful calculation; with liftSpeed 0.5 and a duration of 1, each
    /// part travels about 0.5 units.
    /// </summary>
    [SerializeField] private float liftDuration = 1f;

    [Header("UI элементы")]
    public TMP_InputField inputMass;
    public TMP_InputField inputForce;
    public TMP_InputField inputS1;
    public TMP_InputField inputS2;
    public TMP_Text resultText;
    public Button calculateButton;

    // Храним параметры массы силы и площади поршней
    private float objectMass;
    private float appliedForce;
    private float smallPistonArea;
    private float largePistonArea;
    /// <summary>
    /// Set only by CalculateHydraulicLift, which then copies it into isLifting.
    /// </summary>
    private bool canLift;

    private const float g = 9.81f;

    /// <summary>
    /// Captured once in Start and written back by ResetPositions, so each calculation starts from
    /// the same layout.
    /// </summary>
    Vector3 startSmallPistonPos;
    Vector3 startLargePistonPos;
    Vector3 startObjectPos;

    /// <summary>
    /// Seconds since the last calculation, compared with liftDuration in Update.
    /// </summary>
    float liftTimer;
    bool isLifting = false;

    void Start()
    {
        // Запоминаем начальное положение элементов
        startSmallPistonPos = smallPiston.position;
        startLargePistonPos = largePiston.position;
        startObjectPos = objectOnLargePiston.position;

        calculateButton.onClick.AddListener(CalculateHydraulicLift);
    }

    void CalculateHydraulicLift()
    {
        // Возвращаем объекты на стартовые позиции, чтобы избежать лишнего подъема
        ResetPositions();

        // Пробуем считать данные из полей ввода
        if (!float.TryParse(inputMass.text, out objectMass) ||
            !float.TryParse(inputForce.text, out appliedForce) ||
            !float.TryParse(inputS1.text, out smallPistonArea) || smallPistonArea <= 0f ||
            !float.TryParse(inputS2.text, out largePistonArea))
        {
            // Reached when any field fails to parse or S1 is not positive, since S1 is the divisor
            // in the lift force below.
            resultText.text = "Ошибка: проверьте введённые данные.";
            canLift = false;
            return;
        }

        // Вычисляем силу подъема по формуле
        float liftForce = (appliedForce / smallPistonArea) * largePistonArea;
        // Example: F = 100, S1 = 0.01 and S2 = 0.1 give a lift force of 1000 N; a mass of 50 gives
        // a weight of 490.5 N, so the lift starts.
        float weight = objectMass * g;

        // Equality counts as enough force to lift.
        if (liftForce >= weight)
        {
            resultText.text = $"Объект поднимается!\nСила подъема: {liftForce:F2} Н\nВес: {weight:F2} Н";
            canLift = true;
        }
        else
        {
            resultText.text = $"Недостаточно силы.\nСила подъема: {liftForce:F2} Н\nВес: {weight:F2} Н";
            canLift = false;
        }

        // Обновляем данные и запускаем механизм подъема
        liftTimer = 0;
        // The timer is cleared so a new run gets the full liftDuration.
        isLifting = canLift;
    }

    void Update()
    {
        // Если подъем разрешен плавно перемещаем пистоны вверх
        if (isLifting)
        {
            liftTimer += Time.deltaTime;

            // Time is added before this check, so the frame that pushes the timer past
            // liftDuration moves nothing and ends the lift.
            if (liftTimer <= liftDuration)
            {
                Vector3 liftVector = Vector3.up * liftSpeed * Time.deltaTime;
                // Both pistons move at liftSpeed in opposite directions; the distances are not
                // scaled by the area ratio.
                smallPiston.Translate(Vector3.down * liftSpeed * Time.deltaTime);
                largePiston.Translate(liftVector);
                // The load gets the same step as the large piston, so it stays resting on it.
                objectOnLargePiston.Translate(liftVector);
            }
            else
            {
                isLifting = false;
            }
        }
    }

    /// <summary>
    /// Сбрасывает объекты на исходные позиции
    /// </summary>
    void ResetPositions()
    {
        // Restores normal time after Stop; at a timeScale of 0, deltaTime is 0 and Update would
        // move nothing.
        Time.timeScale = 1;

        smallPiston.position = startSmallPistonPos;
        largePiston.position = startLargePistonPos;
        objectOnLargePiston.position = startObjectPos;

    }
    public void Stop()
    {
        // Freezes deltaTime, which halts a lift midway; liftTimer keeps its value.
        Time.timeScale = 0f;
    }
}
