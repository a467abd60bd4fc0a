using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Laba10_HorizontalFrictionTest : MonoBehaviour
{
    public float mass = 5f; // Масса [кг]
    public float mu = 0.5f; // Коэффициент трения
    public float appliedForce = 200f; // Приложенная сила [Н]
    private float time;
    public float t1 = 1f; // Интервал времени [с]
    private Rigidbody rb;
    private bool forceApplied;

    public TMP_InputField massInputField;
    public TMP_InputField forceInputField;
    public TMP_InputField frictionInputField;
    public Button applyButton, startButton;
    [SerializeField]
    TextMeshProUGUI friction_Force;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        rb.mass = mass;
        rb.useGravity = true;



        // Сохраняем изначальную позицию
        initialPosition = transform.position;
        applyButton.onClick.AddListener(UpdateParameters);
        startButton.onClick.AddListener(ApplyForce);
    }
   public void UpdateParameters()
    {
        // A force or friction field that fails to parse sets its value to 0; a mass field that
        // fails keeps the previous mass.
        mass = float.TryParse(massInputField.text, out float newMass) ? newMass : mass; 
        float.TryParse(forceInputField.text, out appliedForce); 
        float.TryParse(frictionInputField.text, out mu);

        rb.mass = mass;

        // Выводим обновленные значения для отладки
        Debug.Log($"Mass: {mass}, Applied Force: {appliedForce}, Friction Coefficient: {mu}");
    }
    Vector3 initialPosition;
    public void ResetPosition()
    {
        transform.position = initialPosition;
        rb.linearVelocity = Vector3.zero;
        rb.angularVelocity = Vector3.zero;
        forceApplied = false;
        time = 0f;
    }
    public void ApplyForce() // Применение силы
    {
        // Sliding friction μ·m·g. With the defaults it is 0.5·5·9.81 ≈ 24.5 N.
        float frictionForce = mu * mass * Physics.gravity.magnitude;
        Debug.Log($"Applied Force: {appliedForce}, Friction Force: {frictionForce}");
        friction_Force.text = frictionForce.ToString();
        // Проверка, превышает ли приложенная сила силу трения
        if (appliedForce > frictionForce)
        {
            // Применяем силу, если она больше силы трения
            rb.constraints &= ~RigidbodyConstraints.FreezePositionZ; // Разморозим движение по Z, чтобы объект начал двигаться

            // Impulse treats appliedForce as N·s, so the body gains appliedForce/mass along Z at
            // once: 200/5 = 40 m/s.
            rb.AddForce(Vector3.forward * appliedForce, ForceMode.Impulse); // Применяем силу один раз для начала движения
        }

        forceApplied = true; // Применяем силу
    }
}
