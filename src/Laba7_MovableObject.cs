/*
 * Sets this object's Rigidbody to non-kinematic with mass 2, once at Start.
 */
using UnityEngine;

public class Laba7_MovableObject : MonoBehaviour
{
    private Rigidbody rb;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        rb.isKinematic = false;
        rb.mass = 2f;
    }
}
