/*
 * Reflects the direction about the world up axis and leaves position unchanged.
 */
using UnityEngine;

public class Mirror : MonoBehaviour
{
    public void Interact(ref Vector3 direction, ref Vector3 position)
    {
        direction = Vector3.Reflect(direction, Vector3.up);
    }
}
