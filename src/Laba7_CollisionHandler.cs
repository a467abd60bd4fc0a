using UnityEngine;

/// <summary>
/// Replaces the engine bounce with a mirror reflection about the first contact normal.
/// </summary>
public class Laba7_CollisionHandler : MonoBehaviour
{
    public Rigidbody rb;
    public float bounceFactor = 1f; // Множитель отскока
    public float speedBoost = 1.2f;     // Множитель ускорения от препятсвий с ускорением
    private Vector3 lastVelocity;

    // The engine has already resolved the contact when OnCollisionEnter runs, so the velocity
    // before it is kept here.
    void FixedUpdate()
    {
        lastVelocity = rb.linearVelocity;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Wall") || collision.gameObject.CompareTag("Obstacle") || collision.gameObject.CompareTag("SpeedBoostObstacle"))
        {
            // рассчет отражения (скорость, нормаль)
            rb.linearVelocity = Vector3.Reflect(lastVelocity, collision.contacts[0].normal) * bounceFactor;
            if (collision.gameObject.CompareTag("SpeedBoostObstacle"))  // если препятсвие с ускорением
                rb.linearVelocity *= speedBoost; // ускоряем
        }
    }
}
