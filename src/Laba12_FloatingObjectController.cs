/*
 * Moves an object back and forth across a liquid while integrating its vertical motion from
 * buoyancy and weight. Start measures the liquid's top and bottom from its transform and ties the
 * density slider and start button to the object's density and StartSimulation; after a valid
 * start, FixedUpdate steps both motions and clamps the object at its floating height or on the
 * bottom.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Laba12_FloatingObjectController : MonoBehaviour
{
    [Header("Объекты")]
    public Transform floatingObject;
    public Transform liquidSurface;

    [Header("UI")]
    public TMP_InputField inputRho1;
    public TMP_InputField inputVolume;
    public Slider densitySlider;
    public TMP_Text densityValueText;
    public Button startButton;

    [Header("Параметры по умолчанию")]
    public float gravity = 9.81f;
    public float horizontalSpeed = 2f;
    public float minX = -5f;
    public float maxX = 5f;

    private float velocityY = 0f;
    private float rho1 = 1000f;
    private float rho2 = 500f;
    private float volume = 1f;
    private bool movingRight = true;
    private float waterSurfaceY;
    private float waterBottomY;
    private float objectHalfHeight;

    private bool simulationStarted = false;

    void Start()
    {
        // Установка начальных позиций
        waterSurfaceY = liquidSurface.position.y + (liquidSurface.localScale.y) / 2f;
        waterBottomY = liquidSurface.position.y - (liquidSurface.localScale.y) / 2f;
        objectHalfHeight = floatingObject.localScale.y / 2f;

        // Подписка на изменение ползунка
        densitySlider.onValueChanged.AddListener(OnDensityChanged);
        // Called once directly so rho2 matches the slider before the user moves it.
        OnDensityChanged(densitySlider.value); // Установка начального значения

        // Подписка на кнопку запуска
        startButton.onClick.AddListener(StartSimulation);
    }

    void OnDensityChanged(float value)
    {
        rho2 = value;
        if (densityValueText != null)
        {
            densityValueText.text = $"ρ2: {rho2:F0} кг/м³";
        }
    }

    void StartSimulation()
    {
        Time.timeScale = 1.0f;
        // Считываем входные данные
        if (!float.TryParse(inputRho1.text, out rho1) || rho1 <= 0f)
        {
            Debug.LogWarning("Неверный ввод плотности жидкости (<= 0)");
            simulationStarted = false;
            return;
        }

        if (!float.TryParse(inputVolume.text, out volume) || volume <= 0f)
        {
            Debug.LogWarning("Неверный ввод объёма (<= 0)");
            simulationStarted = false;
            return;
        }

        // Сброс параметров
        velocityY = 0f;
        // The object starts with its centre a quarter of its height below the surface.
        simulationStarted = true;

        // Установка начальной позиции
        floatingObject.position = new Vector3(
            floatingObject.position.x,
            waterSurfaceY - 0.5f * objectHalfHeight, // начальный погруженный слой
            floatingObject.position.z
        );
    }

    void FixedUpdate()
    {
        if (!simulationStarted) return;

        // Inside FixedUpdate, Time.deltaTime returns the fixed time step.
        float deltaTime = Time.deltaTime;

        // Горизонтальное движение
        if (movingRight)
        {
            floatingObject.Translate(Vector3.right * horizontalSpeed * deltaTime);
        }
        else
        {
            floatingObject.Translate(Vector3.left * horizontalSpeed * deltaTime);
        }

        // The direction flips only after a step, so the object can pass minX or maxX by up to one
        // step's travel.
        if (floatingObject.position.x >= maxX)
        {
            movingRight = false;
        }
        else if (floatingObject.position.x <= minX)
        {
            movingRight = true;
        }

        // Вертикальное движение
        float F_A = rho1 * volume * gravity;
        float F_g = rho2 * volume * gravity;
        float netForce = F_A - F_g;

        float mass = rho2 * volume;

        if (mass <= 0f)
        {
            Debug.LogWarning("Масса <= 0. Остановка симуляции.");
            simulationStarted = false;
            return;
        }

        // Mass ρ2·V cancels the volume: a = g·(ρ1 − ρ2)/ρ2, e.g. 1000 and 500 kg/m³ give 9.81 m/s²
        // upward.
        float acceleration = netForce / mass;
        velocityY += acceleration * deltaTime;

        Vector3 pos = floatingObject.position;
        pos.y += velocityY * deltaTime;
        floatingObject.position = pos;

        // Ограничение по поверхности воды и дну
        
        float t = Mathf.Clamp01(rho2 / rho1);

        // Floating rest height: the share t of the height is under the surface, so the centre sits
        // (t − ½)·height below it. ρ2/ρ1 = 0.5 puts it at the surface.
        float targetY = waterSurfaceY - (t - 0.5f) * floatingObject.localScale.y;

        // Only a rising object is capped at its floating height, and only a sinking one is stopped
        // with its lower face on the bottom; velocity is zeroed when either catches it. ρ2/ρ1 =
        // 0.8 puts the cap 0.3 of the height below the surface.
        if (netForce > 0f && floatingObject.position.y > targetY)
        {
            floatingObject.position = new Vector3(pos.x, targetY, pos.z);
            velocityY = 0f;
        }
        else if (netForce < 0f && floatingObject.position.y - objectHalfHeight < waterBottomY)
        {
            floatingObject.position = new Vector3(pos.x, waterBottomY + objectHalfHeight, pos.z);
            velocityY = 0f;
        }

        // Уменьшение скорости при равновесии (затухание)
        if (Mathf.Abs(netForce) < 0.01f)
        {
            // Near-equal densities leave almost no net force, so velocity decays by 10% per step
            // and snaps to 0 below 0.001.
            velocityY *= 0.9f;
            if (Mathf.Abs(velocityY) < 0.001f)
            {
                velocityY = 0f;
            }
        }
    }
    public void Stop()
    {
        // StartSimulation sets timeScale back to 1.
        Time.timeScale = 0f;
    }
}
