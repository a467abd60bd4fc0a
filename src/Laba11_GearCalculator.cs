/*
 * Spins a driving gear and a meshed driven gear at rates set from UI input and rebuilds their
 * tooth models to match the tooth counts. Start derives the driven speed from the default values
 * and builds the teeth; CalculateFromUI validates the input, recomputes ratio, speeds, rpm and
 * pitch diameters, prints them and regenerates both gears; Update turns both each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Laba11_GearCalculator : MonoBehaviour
{
    [Header("Параметры ведущего колеса")]
    public float omega = 10f, module1 = 2f, module2 = 2f, module = 2f;
    public int z = 20, z2 = 40;
    public float toothWidth = 0.1f, toothHeight = 0.2f, toothDepth = 0.05f;
    private float gearRadius = 0.5f;

    [Header("Параметры ведомого колеса")]
    public GameObject connectedGearObject;
    [Header("Префаб зубца")]
    public GameObject toothPrefab;
    [Header("UI")]
    public TMP_InputField inputOmega;
    public TMP_InputField inputZ1;
    public TMP_InputField inputZ2;
    public TMP_InputField inputModule1;
    public TMP_InputField inputModule2;
    public TMP_Text outputText;
    public Button calculateButton;

    private float connectedOmega;

    [Header("объект для 2 задания")]
    public GameObject gm;
    [Header("объект для 1 задания")]
    public GameObject gm1;
    public GameObject gm2;


    void Awake()
    {
        if (calculateButton != null)
        {
            calculateButton.onClick.AddListener(CalculateFromUI);
        }
    }

    void Start()
    {
        // Opposite sign because meshed gears turn in opposite directions; the defaults 10 rad/s,
        // 20 and 40 teeth give −5 rad/s.
        connectedOmega = -omega * z / z2;
        GenerateTeeth(transform, z);

        if (connectedGearObject != null)
            GenerateTeeth(connectedGearObject.transform, z2);
    }

    void Update()
    {
        // Omega is in rad/s and Rotate takes degrees; Time.deltaTime is 0 while Stop has set
        // timeScale to 0, which freezes both gears.
        transform.Rotate(Vector3.up, omega * Mathf.Rad2Deg * Time.deltaTime);
        if (connectedGearObject != null)
        {
            connectedGearObject.transform.Rotate(Vector3.up, connectedOmega * Mathf.Rad2Deg * Time.deltaTime);
        }
    }

    public void CalculateFromUI()
    {
        // The fields change only when the whole input is valid, so the gears keep turning together.
        if (!float.TryParse(inputOmega.text, out float newOmega) ||
            !int.TryParse(inputZ1.text, out int newZ) ||
            !int.TryParse(inputZ2.text, out int newZ2) ||
            !float.TryParse(inputModule1.text, out float newModule1) ||
            !float.TryParse(inputModule2.text, out float newModule2))
        {
            outputText.text = "❌ Ошибка: неверный ввод.";
            return;
        }
        // Meshing gears need the same module, so unequal modules are rejected before any field
        // changes.
        if (newModule1 != newModule2)
        {
            outputText.text = "❌ Ошибка: модули колес не совпадают. Зацепление невозможно.";
            return;
        }
        (omega, z, z2, module1, module2) = (newOmega, newZ, newZ2, newModule1, newModule2);
        module = module1;
        if (connectedGearObject == null)
        {
            outputText.text = "❌ Ошибка: ведомое колесо не назначено.";
            return;
        }
        // Передаточное число
        float u = (float)z2 / z;

        // Выходной ω (с учетом отрицательного знака)
        connectedOmega = -omega / u;

        // Перевод в об/мин
        float inputRpm = omega * 60f / (2f * Mathf.PI);
        // Example with defaults: ω1 10 rad/s is ≈ 95.49 rpm and ω2 −5 rad/s is ≈ −47.75 rpm, from
        // u = 40/20 = 2.
        float outputRpm = connectedOmega * 60f / (2f * Mathf.PI);

        // Диаметры (мм)
        float d1 = module * z;
        // Pitch diameter is module times tooth count, e.g. 2·20 = 40 and 2·40 = 80.
        float d2 = module * z2;

        // Формирование строки результата
        string resultString =
            $"Z1 = {z}, ω1 = {omega:F2} рад/с, n1 = {inputRpm:F2} об/мин\n" +
            $"Z2 = {z2}, ω2 = {connectedOmega:F2} рад/с, n2 = {outputRpm:F2} об/мин\n" +
            $"Передаточное число u = {u:F2}\n" +
            $"d1 = {d1} мм, d2 = {d2} мм";
        outputText.text = resultString;
        // Обновление моделей колес
        GenerateTeeth(transform, z);
        GenerateTeeth(connectedGearObject.transform, z2);
    }
    void GenerateTeeth(Transform gearTransform, int toothCount)
    {
        // Очистка старых зубцов
        foreach (Transform child in gearTransform)
        {
            // Only children named with "Tooth" are removed; Destroy takes effect at the end of the
            // frame, so the loop still visits every child.
            if (child.name.Contains("Tooth"))
            {
                Destroy(child.gameObject);
            }
        }

        float angleStep = 360f / toothCount;

        for (int i = 0; i < toothCount; i++)
        {
            // Each tooth sits at angle i·step on a circle of gearRadius in the local XZ plane, and
            // the Y rotation of −angle points its local X axis radially outward; 20 teeth give an
            // 18° step.
            float angle = i * angleStep;
            float rad = angle * Mathf.Deg2Rad;

            // Позиция зубца
            Vector3 position = new Vector3(
                Mathf.Cos(rad) * gearRadius,
                0f,
                Mathf.Sin(rad) * gearRadius
            );

            // Создание зубца
            GameObject tooth = Instantiate(toothPrefab, gearTransform);
            // The name contains "Tooth" so the next regeneration finds and removes it.
            tooth.name = $"Tooth_{i}";

            // Позиция относительно родителя
            tooth.transform.localPosition = position;

            // Угол зубца
            tooth.transform.localRotation = Quaternion.Euler(0f, -angle, 0f);

            // Масштаб
            tooth.transform.localScale = new Vector3(
                toothWidth,
                toothHeight,
                toothDepth
            );
        }
    }
    public void Stop()
    {
        Time.timeScale = 0f;
    }
    public void Play()
    {
        Time.timeScale = 1.0f;
    }
    public void TakeTaskOne()
    {
        // TakeTaskOne hides gm and TakeTaskTwo shows it; gm1 and gm2 are not touched here.
        gm.SetActive(false);
    }
    public void TakeTaskTwo()
    {
        gm.SetActive(true);
    }
}
