/*
 * While the left mouse button is held, turns this object about its local up axis by horizontal
 * mouse movement, scaled by rotationSpeed and Time.deltaTime.
 */
using UnityEngine;

public class Laba8_CannonController : MonoBehaviour
{
    public float rotationSpeed = 100f;
    private bool isDragging = false;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
            isDragging = true;

        if (Input.GetMouseButtonUp(0))
            isDragging = false;

        if (isDragging)
        {
            float mouseX = Input.GetAxis("Mouse X");
            transform.Rotate(Vector3.up, -mouseX * rotationSpeed * Time.deltaTime);
        }
    }
}
