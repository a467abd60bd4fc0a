/*
 * Switches the view between a top camera and a side camera from three task buttons, and separately
 * lets callers enable one of three task scripts. Start wires the buttons and shows the top view
 * first; the task 2 and task 3 buttons both show the side camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class Laba10_CameraAndSurfaceSwitcher : MonoBehaviour
{
    public Camera topCamera;
    public Camera sideCamera;
    public GameObject inclinedSurface;
    public GameObject flatSurface;
    public Button task1Button;
    public Button task2Button;
    public Button task3Button;

    [Header("объекты для 1 задания")]
    public Laba10_HorizontalFrictionTest task1;
    public Laba10_InclinedPlaneFriction task2;
    public Laba10_TwoMassesInclined task3;

    void Start()
    {
        task1Button.onClick.AddListener(SwitchToTask1);
        task2Button.onClick.AddListener(SwitchToTask2);
        task3Button.onClick.AddListener(SwitchToTask2);

        // Инициализация: первая лаба
        SwitchToTask1();
    }

    void SwitchToTask1()
    {
        topCamera.gameObject.SetActive(true);
        sideCamera.gameObject.SetActive(false);
    }

    void SwitchToTask2()
    {
        topCamera.gameObject.SetActive(false);
        sideCamera.gameObject.SetActive(true);
    }

    /// <summary>
    /// Each TakeTask method disables the other two scripts, so only the chosen one gets Unity's
    /// per-frame calls; button listeners registered by a disabled script still fire.
    /// </summary>
    public void TakeTaskOne()
    {
        task2.enabled = false;
        task3.enabled = false;
        task1.enabled = true;
    }
    public void TakeTaskTwo()
    {
        task2.enabled = true;
        task3.enabled = false;
        task1.enabled = false;
    }

    public void TakeTaskThree()
    {
        task2.enabled = false;
        task3.enabled = true;
        task1.enabled = false;
    }
}
