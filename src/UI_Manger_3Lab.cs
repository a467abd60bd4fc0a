using UnityEngine;

/// <summary>
/// Two-task variant of the panel switcher with the same hide-all-then-show rule.
/// </summary>
public class UI_Manger_3Lab : MonoBehaviour
{
    [Header("Основные панели")]
    [SerializeField] private GameObject mainPanelBtn;  // Главное меню (кнопки)
    [SerializeField] private GameObject mainTasksPanel; // Главное меню заданий
    [SerializeField] private GameObject tasks12; // Панель вмещающая в себя кнопки заданий 1,2

    [Header("Одиночные задания (1-2)")]
    [SerializeField] private GameObject taskOne;
    [SerializeField] private GameObject taskTwo;

    private GameObject previousPanel; // Храним последнюю показанную панель

    public void ShowPanel(GameObject panel)
    {
        // Скрываем все панели
        mainPanelBtn.SetActive(false);
        mainTasksPanel.SetActive(false);

        tasks12.SetActive(false);

        taskOne.SetActive(false);
        taskTwo.SetActive(false);

        // Проверяем, является ли панель одиночным заданием
        if (panel == taskOne || panel == taskTwo)
        {
            mainTasksPanel.SetActive(true); // Возвращаем кнопку "Назад"
        }

        panel.SetActive(true);
        previousPanel = panel;
    }

    public void GoBack()
    {
        // Order matters: ShowPanel hides tasks12, so it is shown again afterwards.
        ShowPanel(mainPanelBtn);
        tasks12.SetActive(true);
    }
}
