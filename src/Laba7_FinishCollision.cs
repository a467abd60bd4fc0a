/*
 * Turns this object's material to newColor when a collider tagged "Player" enters its trigger;
 * newGame restores the color recorded at Start.
 */
using UnityEngine;

public class Laba7_FinishCollision : MonoBehaviour
{
    public Color newColor = Color.green;
    private Renderer cubeRenderer;
    private Color startColor;

    void Start()
    {
        cubeRenderer = GetComponent<Renderer>();
        startColor = cubeRenderer.material.color;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            cubeRenderer.material.color = newColor;
        }
    }

    public void newGame()
    {

        cubeRenderer.material.color = startColor;
    }

}
