using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Animates a body placed below the liquid surface that rises to a floating depth and then bobs
/// with damped oscillation, or sinks to the bottom of the liquid box.
/// </summary>
public class Laba12_FloatingSimulation : MonoBehaviour
{
    public Transform floatingObject;
    public Transform liquidSurface;

    [Header("UI")]
    public TMP_InputField inputRho1;
    public TMP_InputField inputRho2;
    public TMP_InputField inputVolume;
    public TMP_Text resultText;
    public Button startButton;

    [Header("Настройки")]
    public float gravity = 9.81f;
    public float moveSpeed = 2f;
    public float maxDuration = 2f;

    public float amplitude = 0.3f;
    public float damping = 2f;
    public float frequency = 3f;

    private float rho1, rho2, V, forceNet, timer;
    private bool isMoving = false;
    private Vector3 startPosition;

    private float equilibriumY; // Точка равновесия тела

    private float oscillationTime;
    private bool isOscillating = false;

    void Start()
    {
        startPosition = floatingObject.position;
        startButton.onClick.AddListener(StartSimulation);
    }

    void StartSimulation()
    {
        // Restores normal time in case Stop froze the scene, otherwise the next run would never
        // advance.
        Time.timeScale = 1f;

        isMoving = false;
        isOscillating = false;
        oscillationTime = 0f;

        // Пробуем считать данные из полей ввода
        if (!float.TryParse(inputRho1.text, out rho1) ||
            !float.TryParse(inputRho2.text, out rho2) ||
            !float.TryParse(inputVolume.text, out V))
        {
            resultText.text = "Ошибка: проверьте ввод.";
            return;
        }

        // Располагаем объект под поверхностью жидкости
        float surfaceY = liquidSurface.position.y + liquidSurface.localScale.y / 2f;
        // The body always starts 4 units below the surface, so a sinking body has at most that far
        // to travel before the bottom check can end it.
        float depthBelowSurface = 4f; // Глубина под поверхностью жидкости
        float initialY = surfaceY - depthBelowSurface;
        floatingObject.position = new Vector3(floatingObject.position.x, initialY, floatingObject.position.z);

        // Вычисляем глубину погружения (равновесное положение)
        if (rho2 < rho1)
        {
            // Вычисляем ту точку до которой объект должен утонуть для остановки 
            float immersionRatio = rho2 / rho1;
            // The submerged fraction is rho2/rho1, e.g. rho2 = 500 and rho1 = 1000 give 0.5, and
            // the target centre sits objectHeight*(0.5 - 0.5) below the surface, i.e. at it.
            float objectHeight = floatingObject.localScale.y;
            equilibriumY = surfaceY - objectHeight * (immersionRatio - 0.5f);
        }
        else
        {
            // Если плотность тела больше, объект тонет до дна
            equilibriumY = floatingObject.position.y;
        }

        // Вычисляем выталкивающую силу Архимеда и силу тяжести по формуле
        float archimedesForce = rho1 * V * gravity;
        // Since V and gravity scale both forces equally, only the sign of forceNet matters for
        // direction and speed stays constant at moveSpeed.
        float gravityForce = rho2 * V * gravity;

        // Итоговая сила
        forceNet = archimedesForce - gravityForce;

        // Equal densities leave isMoving false, so the body stays at its starting depth.
        if (Mathf.Approximately(forceNet, 0))
        {
            resultText.text = "Объект в равновесии.";
            return;
        }

        resultText.text = forceNet > 0 ? "Всплывает!" : "Тонет!";
        isMoving = true;
    }

    void Update()
    {
        // Если есть итоговая сила, запускаем всплытие или погружение 
        if (isMoving)
        {
            // timer and maxDuration never stop the motion; only the position checks below do.
            timer += Time.deltaTime;

            // Объект всплыл до точки равновесия
            if (forceNet > 0 && floatingObject.position.y >= equilibriumY)
            {
                // Switching to oscillation resets its clock so the decay starts at full amplitude.
                isOscillating = true;
                isMoving = false;
                oscillationTime = 0f;
                return;
            }

            // Объект утонул до дна
            if (forceNet < 0 && floatingObject.position.y <= liquidSurface.position.y - liquidSurface.localScale.y / 2f)
            {
                // The bottom is the lower face of the liquid box, i.e. its centre minus half its
                // height.
                isMoving = false;
                return;
            }

            // Двигаем объект в нужном месте и определяем шаг передвижения
            float direction = Mathf.Sign(forceNet);
            Vector3 moveStep = Vector3.up * direction * moveSpeed * Time.deltaTime;
            floatingObject.Translate(moveStep);
        }

        // Логика осцилляции 
        if (isOscillating)
        {
            // Damped cosine: with amplitude 0.3, damping 2 and t = 1 the envelope is 0.3*e^-2,
            // about 0.04.
            oscillationTime += Time.deltaTime;

            // Затухающие колебания по формуле
            float offsetY = amplitude * Mathf.Exp(-damping * oscillationTime) * Mathf.Cos(frequency * oscillationTime);
            Vector3 pos = floatingObject.position;
            pos.y = equilibriumY + offsetY;
            floatingObject.position = pos;

            // Скорость колебаний (производная смещения)
            float velocity = -amplitude * damping * Mathf.Exp(-damping * oscillationTime) * Mathf.Cos(frequency * oscillationTime)
                             - amplitude * Mathf.Exp(-damping * oscillationTime) * frequency * Mathf.Sin(frequency * oscillationTime);

            // Если объект движется медленно по инерции затормаживаем
            if (Mathf.Abs(offsetY) < 0.001f && Mathf.Abs(velocity) < 0.01f)
            {
                // Stops only when both the offset and the velocity are tiny, so a zero crossing of
                // the cosine at speed does not end it early.
                isOscillating = false;
                floatingObject.position = new Vector3(pos.x, equilibriumY, pos.z);
            }
        }
    }

    public void Stop()
    {
        Time.timeScale = 0f;
    }
}
