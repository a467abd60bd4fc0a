/*
 * Simulates a block on an incline pulled by a hanging mass by computing the system's acceleration
 * once and then pushing both bodies with it while their gravity is off. StartSimulation reads the
 * inputs, resets and repositions both cubes, tilts the plane and sets the acceleration;
 * FixedUpdate applies it while shouldMove is set. Update shows the speed along the slope and gives
 * cube1 gravity again once it passes an end of the plane.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Laba10_TwoMassesInclined : MonoBehaviour
{
    [Header("Объекты")]
    public Rigidbody cube1;
    public Rigidbody cube2;
    public Transform spawnPoint1;
    public Transform spawnPoint2;
    public GameObject plane;
    public float addedMass;

    [Header("UI")]
    public TMP_InputField mass1Field;
    [Header("UI")]
    public TMP_InputField mass2Field;
    [Header("UI")]
    public TMP_InputField addedMassField;
    [Header("UI")]
    public TMP_InputField frictionField;
    [Header("UI")]
    public TMP_InputField angleField;
    public Button startButton;
    public TextMeshProUGUI debugText;
    public TextMeshProUGUI speedText;

    [Header("Параметры")]
    public float mass1 = 5f;
    public float mass2 = 2f;
    public float frictionCoeff = 0.4f;
    public float angle = 30f;

    float acceleration;
    float currentSpeed;
    bool shouldMove = false;
    Vector3 inclineDir;
    void Start()
    {

        // Keeps cube1 in the slope's XY plane; it still climbs in Y.
        cube1.constraints |= RigidbodyConstraints.FreezePositionZ;



        if (startButton != null)
            startButton.onClick.AddListener(StartSimulation);
    }
    void FixedUpdate()
    {
        
        if (!shouldMove) return;

        // Force mass·acceleration with gravity off drives each cube at the computed acceleration,
        // cube1 along the slope and cube2 straight down.
        cube1.AddForce(inclineDir * cube1.mass * acceleration, ForceMode.Force);
        cube2.AddForce(Vector3.down * cube2.mass * acceleration, ForceMode.Force);
    }
    /// <summary>
    /// StartCoroutine runs this up to its first yield at once, so StartSimulation's later
    /// useGravity = false overrides step 1 until the next frame, when step 2 turns gravity back on
    /// for half a second before it is finally turned off.
    /// </summary>
    System.Collections.IEnumerator SettleCube1()
    {
        // 1. Включаем физику на ОДИН фрейм
        cube1.useGravity = true;
        cube1.isKinematic = false;
        yield return new WaitForSeconds(0.00001f);

        // 2. Ждём, чтобы позиция обновилась
        cube1.useGravity = true;
        yield return new WaitForSeconds(0.5f);

        // 3. Перерываем обратно
        cube1.isKinematic = true;
        yield return new WaitForSeconds(0.00001f);
        cube1.isKinematic = false;

        cube1.useGravity = false;
    }
    public void StartSimulation()
    {
        // Parse параметры
        mass1 = float.TryParse(mass1Field.text, out float newMass1) ? newMass1 : mass1;
        mass2 = float.TryParse(mass2Field.text, out float newMass2) ? newMass2 : mass2;
        float.TryParse(addedMassField.text, out addedMass);
        float.TryParse(frictionField.text, out frictionCoeff);
        float.TryParse(angleField.text, out angle);

        float forceMass = mass2 + addedMass;

        // Задать массы
        cube1.mass = mass1;
        cube2.mass = forceMass;

        // Обнулить скорости
        cube1.linearVelocity = Vector3.zero;
        cube1.angularVelocity = Vector3.zero;
        cube2.linearVelocity = Vector3.zero;
        cube2.angularVelocity = Vector3.zero;

        // Переместить кубики в стартовые позиции
        cube1.transform.position = spawnPoint1.position;
        cube2.transform.position = spawnPoint2.position;
        StartCoroutine(SettleCube1());

        if (plane != null)
        {
            plane.transform.rotation = Quaternion.Euler(0f, 0f, 90f - angle);
        }

        // Read after the rotation above so the direction matches the new angle.
        inclineDir = plane.transform.up.normalized;

        // Вычисление ускорения

        // Вычислить g
        float g = Physics.gravity.magnitude;

        // Угол в радианах
        float rad = angle * Mathf.Deg2Rad;
        // Сила трения: F = mu * m * g * cos(a)
        float friction = frictionCoeff * mass1 * g * Mathf.Cos(rad);

        // Ускорение: F_net = m2*g - m1*g*sin(a) - friction

        float netForce = forceMass * g - mass1 * g * Mathf.Sin(rad) - friction;
        // Example with m1 5, m2 2, added 5, μ 0.4, 30°: 68.67 − 24.53 − 16.99 = 27.16 N over 12 kg
        // gives a ≈ 2.26 m/s²; with added 0 the net is ≈ −21.9 N and nothing moves.
        acceleration = netForce / (mass1 + forceMass);
        currentSpeed = Vector3.Dot(cube1.linearVelocity, inclineDir);

        // A zero or negative acceleration means the hanging mass can't move the block, so
        // FixedUpdate applies no force.
        if (acceleration > 0f)
        {
            shouldMove = true;

            // Выключить гравитацию для cube1, т.к. движение управляется accelerate
            cube1.useGravity = false;
            cube2.useGravity = false;

            debugText.text = $"a: {acceleration:F2} м/с²\nДвижение началось — cube2 тянет cube1 вверх.";
        }
        else
        {
            // не хватает массы — не рвёт

            // Выключить гравитацию для cube1, чтобы он не уезжал под землю
            cube1.useGravity = false;
            cube2.useGravity = false;
            shouldMove = false;

            // Мгновенно обновляем текст UI
            debugText.text = $"a: {acceleration:F2} м/с²\nНедостаточно массы — система в покое.";
        }
    }

    void Update()
    {
        CheckCube1Position();
        // Speed along the slope, negative when cube1 moves down it.
        speedText.text = $"{Vector3.Dot(cube1.linearVelocity, inclineDir):F2}";
        Debug.Log("Velocity: " + cube1.linearVelocity.x.ToString());
    }
    void CheckCube1Position()
    {
        if (plane == null || cube1 == null) return;

        Vector3 slopeDir = plane.transform.up.normalized;
        Vector3 point = plane.transform.position;

        // Signed distance of cube1 from the plane's centre along the slope axis.
        float signedDist = Vector3.Dot(cube1.transform.position - point, slopeDir);

        // Половина длины платформы вдоль склона + запас
        float threshold = plane.transform.localScale.y * 0.5f + 0.2f;

        // Example: a plane with local Y scale 4 gives a threshold of 2.2 either side of its
        // centre.
        if (Mathf.Abs(signedDist) > threshold)
        {
            // The gravity check makes this fire once; later frames find gravity already on and
            // don't append the message again.
            if (!cube1.useGravity)
            {
                cube1.useGravity = true;
                cube1.isKinematic = false;

                debugText.text += "\nКубик 1 сошёл с платформы — включена гравитация.";
            }
        }
    }
}
