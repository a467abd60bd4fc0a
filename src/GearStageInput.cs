/*
 * Holds one gearbox stage row's two tooth-count fields and label.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GearStageInput : MonoBehaviour
{
    public TMP_InputField zDrivingField;
    public TMP_InputField zDrivenField;
    public TMP_Text number_layout;
}
