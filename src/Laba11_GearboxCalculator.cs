/*
 * Computes a multi-stage gearbox's total ratio and output speed from rows of tooth-count fields
 * and spins an input and an output shaft at the resulting speeds. Start creates initialStageCount
 * rows from a prefab and hooks the button; CalculateGearbox multiplies the per-stage ratios,
 * prints input and output speeds in rad/s and rpm, and stores both speeds for Update to turn the
 * shafts.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;

public class Laba11_GearboxCalculator : MonoBehaviour
{
    [Header("UI элементы")]
    public TMP_InputField inputOmegaField;
    public Transform stagesContainer; // контейнер под вход ступеней
    public GameObject stageInputPrefab; // префаб строки ввода ступени
    public Button calculateButton;
    public TMP_Text resultText;

    [Header("Настройки")]
    public int initialStageCount = 2;

    private List<GearStageInput> stageInputs = new List<GearStageInput>();

    [Header("Объекты цилиндров")]
    public Transform inputShaft;  // ниже
    public Transform outputShaft; // выше
    private float currentInputOmega;
    private float currentOutputOmega;

    private float outputOmega;

    [Header("объекты для 1 задания")]
    public GameObject gm1;
    public GameObject gm2;
    [Header("объект для 2 задания")]
    public GameObject gm;
    void Start()
    {
        // Создание начальных строк для ввода ступеней
        for (int i = 0; i < initialStageCount; i++)
        {
            AddStageInput();
        }

        // Назначение обработчика кнопки
        calculateButton.onClick.AddListener(CalculateGearbox);
    }

    public void AddStageInput()
    {
        // Создание экземпляра префаба
        GameObject go = Instantiate(stageInputPrefab, stagesContainer);
        // The prefab must carry a GearStageInput; its fields are what CalculateGearbox reads.
        GearStageInput input = go.GetComponent<GearStageInput>();

        // Нумерация ступеней (для удобства пользователя)
        int stageNumber = stageInputs.Count + 1;
        // stageNumber is counted before the Add below, so the first row is labelled 1.
        if (input.number_layout != null)
        {
            input.number_layout.text = $"Передача {stageNumber}";
        }

        // Добавляем в список ступеней
        stageInputs.Add(input);
    }

    void CalculateGearbox()
    {
        // Парсинг входной скорости
        float inputOmega;
        if (!float.TryParse(inputOmegaField.text, out inputOmega))
        {
            resultText.text = "❌ Неверное значение угловой скорости!";
            return;
        }

        // Расчёт передаточного числа
        float totalRatio = 1f;
        string resultString = "";

        for (int i = 0; i < stageInputs.Count; i++)
        {
            GearStageInput input = stageInputs[i];

            // Проверка правильности ввода
            int z1, z2;
            // Any non-integer, zero or negative count stops the whole calculation and names the
            // 1-based stage, leaving the shafts at their previous speeds.
            if (!int.TryParse(input.zDrivingField.text, out z1) ||
                !int.TryParse(input.zDrivenField.text, out z2) ||
                z1 <= 0 || z2 <= 0)
            {
                resultText.text = $"❌ Ошибка в передаче {i + 1}";
                return;
            }

            float stageRatio = (float)z2 / z1;
            // Stages multiply: 20→40 and 10→30 give 2·3 = 6, so 12 rad/s in becomes 2 rad/s out
            // (≈114.59 and ≈19.10 rpm). With no rows the ratio stays 1 and output equals input.
            totalRatio *= stageRatio;
        }

        // Расчёт выходного ω
        float outputOmega = inputOmega / totalRatio;

        // Перевод в об/мин
        float inputRpm = inputOmega * 60f / (2f * Mathf.PI);
        float outputRpm = outputOmega * 60f / (2f * Mathf.PI);

        // Вывод результата
        resultString += $"\nОбщее передаточное число: u = {totalRatio:F2}\n";
        resultString += $"Вход: ω = {inputOmega:F2} рад/с, n = {inputRpm:F2} об/мин\n";
        resultString += $"Выход: ω = {outputOmega:F2} рад/с, n = {outputRpm:F2} об/мин";

        resultText.text = resultString;

        // Обновление вращения вала
        currentInputOmega = inputOmega;
        currentOutputOmega = outputOmega;
    }
    void Update()
    {
        // Both speeds start at 0, so the shafts stand still until the first valid calculation; the
        // output keeps the input's sign.
        if (inputShaft != null)
        {
            inputShaft.Rotate(Vector3.up, currentInputOmega * Mathf.Rad2Deg * Time.deltaTime);
        }

        if (outputShaft != null)
        {
            outputShaft.Rotate(Vector3.up, currentOutputOmega * Mathf.Rad2Deg * Time.deltaTime);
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
    public void TakeTaskTwo()
    {
        // TakeTaskTwo hides gm1 and gm2 and TakeTaskOne shows them; gm is not used here.
        gm1.SetActive(false);
        gm2.SetActive(false);
    }
    public void TakeTaskOne()
    {
        gm1.SetActive(true);
        gm2.SetActive(true);
    }
}
