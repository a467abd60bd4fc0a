/*
 * Pushes a block along a tilted plane with a single impulse when the applied force beats sliding
 * friction on the slope. UpdateParameters reads the input fields, tilts the plane and copies μ
 * into the physics material; StartTask then moves the block to the spawn point, computes N =
 * m·g·cos(angle) and friction μ·N, and fires the leftover force along the plane. UpdateParameters
 * must run before StartTask for new values to take effect.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Laba10_InclinedPlaneFriction : MonoBehaviour
{
    public float mass = 3f; // Масса [кг]
    public float mu = 1f; // Коэффициент трения
    public float appliedForce = 56f; // Приложенная сила [Н]
    public float angle; // Угол наклона
    private Rigidbody rb;
    private bool forceApplied;

    public TMP_InputField massInputField, forceInputField, frictionInputField, angleInputField;
    public Button applyButton, startButton;
    [SerializeField]
    TextMeshProUGUI friction_Force;

    public GameObject plane;
    public Transform spawnPoint;
    public PhysicsMaterial frictionMaterial; // новый физический материал
    Vector3 initialPosition;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        rb.mass = mass;

        initialPosition = transform.position;
        applyButton.onClick.AddListener(UpdateParameters);
        startButton.onClick.AddListener(StartTask);
    }

    public void UpdateParameters()
    {
        mass = float.TryParse(massInputField.text, out float newMass) ? newMass : mass;
        float.TryParse(forceInputField.text, out appliedForce);
        float.TryParse(frictionInputField.text, out mu);
        // A field that fails to parse sets force, μ or angle to 0; mass keeps its old value
        // instead.
        float.TryParse(angleInputField.text, out angle);

        rb.mass = mass;

        Debug.Log($"Mass: {mass}, Applied Force: {appliedForce}, Friction Coefficient: {mu}, Angle: {angle}");

        if (plane != null)
        {
            plane.transform.rotation = Quaternion.Euler(0f, 0f, 90f - angle);
        }


            if (frictionMaterial != null)
        {
            // Writing μ into the material makes the engine's contact friction use the same value
            // as the force check in StartTask.
            frictionMaterial.dynamicFriction = mu;
            frictionMaterial.staticFriction = mu;
        }
    }

    public void ResetPosition()
    {
        transform.position = initialPosition;
        rb.linearVelocity = Vector3.zero;
        rb.angularVelocity = Vector3.zero;
        forceApplied = false;
    }

    public void StartTask()
    {
        transform.position = spawnPoint.position;
        rb.linearVelocity = Vector3.zero;
        rb.angularVelocity = Vector3.zero;

        float g = Physics.gravity.magnitude;
        // Силы
        // 1. Сила тяжести 
        float radAngle = angle * Mathf.Deg2Rad; 
        // 2. Сила нормальной реакции опоры
        float normalForce = (mass * g) * Mathf.Cos(radAngle);
        // 3. Сила трения
        float frictionForce = mu * normalForce;
        Debug.Log($"Normal Force: {normalForce}, Friction Force: {frictionForce}");
        friction_Force.text = $"Friction Force: {frictionForce}";

        // Проверка, пойдет ли объект
        if (appliedForce > frictionForce)
        {
            // Example with m 3, μ 1, angle 0 and F 56: N = 29.43, friction 29.43, so an impulse of
            // 26.57 is applied.
            float remainingForce = appliedForce - frictionForce;
            // The push follows the plane's current tilt, opposite its local up axis.
            Vector3 dir = -plane.transform.up;
            rb.AddForce(dir.normalized * remainingForce, ForceMode.Impulse);
            forceApplied = true;
        }
        else
        {
            Debug.Log("Object is not moving, force is insufficient to overcome friction.");
        }
    }
}
