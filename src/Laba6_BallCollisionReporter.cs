/*
 * Calls ReportCollision on the assigned Laba6_Task1 whenever this body starts touching an object
 * tagged "Ball".
 */
using UnityEngine;

public class Laba6_BallCollisionReporter : MonoBehaviour
{
    public Laba6_Task1 controller; // Ссылка на контроллер

    private Rigidbody rb;

    private void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    private void OnCollisionEnter(Collision collision)
    {

        if (collision.gameObject.CompareTag("Ball"))
        {

            controller.ReportCollision();
        }
    }
}
