using UnityEngine;

/// <summary>
/// Shows exactly one of the menu or task panels; single task panels also show the tasks menu for
/// the back button.
/// </summary>
public class UI_Manager_2Lab : MonoBehaviour
{
    [Header("Основные панели")]
    [SerializeField] private GameObject mainPanelBtn;  // Главное меню (кнопки)
    [SerializeField] private GameObject mainTasksPanel; // Главное меню заданий
    [SerializeField] private GameObject tasks12345; // Панель вмещающая в себя кнопки заданий

    [Header("Одиночные задания (1-3)")]
    [SerializeField] private GameObject taskOne;
    [SerializeField] private GameObject taskTwo;
    [SerializeField] private GameObject taskThree;

    private GameObject previousPanel; // Храним последнюю показанную панель

    public void ShowPanel(GameObject panel)
    {
        // Скрываем все панели
        mainPanelBtn.SetActive(false);
        mainTasksPanel.SetActive(false);

        tasks12345.SetActive(false);

        taskOne.SetActive(false);
        taskTwo.SetActive(false);
        taskThree.SetActive(false);

        // Проверяем, является ли панель одиночным заданием
        if (panel == taskOne || panel == taskTwo || panel == taskThree)
        {
            mainTasksPanel.SetActive(true); // Возвращаем кнопку "Назад"
        }

        // Activated last so a panel passed that is also one of the hidden ones ends up visible.
        panel.SetActive(true);
        previousPanel = panel;
    }

    public void GoBack()
    {
        // The task-button container is turned on after ShowPanel, because ShowPanel hides it.
        ShowPanel(mainPanelBtn);
        tasks12345.SetActive(true);
    }
}
