/*
 * Switches between two simulation scripts by enabling one and disabling the other, so only the
 * chosen one gets Update calls.
 */
using UnityEngine;

public class Laba12_SwithTasks : MonoBehaviour
{
    [Header("Скрипты для выключения")]
    public Laba12_FloatingSimulation task2;
    public Laba12_FloatingObjectController task3;

    public void TakeTaskTwo()
    {
        task2.enabled = true;
        task3.enabled = false;
    }
    public void TakeTaskThree()
    {
        task2.enabled = false;
        task3.enabled = true;
    }
}
