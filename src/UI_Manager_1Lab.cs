/*
 * Switches the lab's UI between the main menu, the task 4 and task 5 button panels and the
 * individual task panels. ShowPanel hides every managed object, re-enables the parent containers
 * that the requested panel's group needs, shows the panel and records it. GoBack reads that record
 * to choose the panel one level up.
 */
using UnityEngine;

public class UI_Manager_1Lab : MonoBehaviour
{
    [Header("Основные панели")]
    [SerializeField] private GameObject mainPanelBtn; 
    [SerializeField] private GameObject mainTasksPanel;
    [SerializeField] private GameObject tasks12345;
    [SerializeField] private GameObject tasks4x;
    [SerializeField] private GameObject tasks5x;

    [Header("Панели кнопок для 4 и 5 заданий")]
    [SerializeField] private GameObject tasksFourButtonsPanel;
    [SerializeField] private GameObject tasksFiveButtonsPanel;

    [Header("Одиночные задания (1-3)")]
    [SerializeField] private GameObject taskOne;
    [SerializeField] private GameObject taskTwo;
    [SerializeField] private GameObject taskThree;

    [Header("Четвёртые задания (4.1 - 4.3)")]
    [SerializeField] private GameObject taskFourOne;
    [SerializeField] private GameObject taskFourTwo;
    [SerializeField] private GameObject taskFourThree;

    [Header("Пятые задания (5.1 - 5.3)")]
    [SerializeField] private GameObject taskFiveOne;
    [SerializeField] private GameObject taskFiveTwo;
    [SerializeField] private GameObject taskFiveThree;

    /// <summary>
    /// Last panel passed to ShowPanel; it is null until the first call, and GoBack treats that like
    /// any unlisted panel and returns to the main menu.
    /// </summary>
    private GameObject previousPanel;

    public void ShowPanel(GameObject panel)
    {
        // Скрываем все панели
        mainPanelBtn.SetActive(false);
        mainTasksPanel.SetActive(false);
        tasks12345.SetActive(false);
        tasksFourButtonsPanel.SetActive(false);
        tasksFiveButtonsPanel.SetActive(false);
        taskOne.SetActive(false);
        taskTwo.SetActive(false);
        taskThree.SetActive(false);
        tasks4x.SetActive(false);
        tasks5x.SetActive(false);
        taskFourOne.SetActive(false);
        taskFourTwo.SetActive(false);
        taskFourThree.SetActive(false);
        taskFiveOne.SetActive(false);
        taskFiveTwo.SetActive(false);
        taskFiveThree.SetActive(false);

        // Button panels are shown together with mainPanelBtn, task 4.x and 5.x panels with
        // mainTasksPanel and their group container, and tasks 1–3 with mainTasksPanel only; any
        // other panel is shown with nothing else.
        if (panel == tasksFourButtonsPanel || panel == tasksFiveButtonsPanel)
        {
            mainPanelBtn.SetActive(true); // Добавляем основную панель
        }
        else if (panel == taskFourOne || panel == taskFourTwo || panel == taskFourThree)
        {
            mainTasksPanel.SetActive(true);
            tasks4x.SetActive(true);
        }
        else if (panel == taskFiveOne || panel == taskFiveTwo || panel == taskFiveThree)
        {
            mainTasksPanel.SetActive(true);
            tasks5x.SetActive(true);
        }
        else if (panel == taskOne || panel == taskTwo || panel == taskThree)
        {
            mainTasksPanel.SetActive(true);
        }

        // Показываем текущую панель
        panel.SetActive(true);

        // Сохраняем панель для возможности вернуться назад
        previousPanel = panel;
    }

    // Вспомогательный метод для "Назад"
    public void GoBack()
    {
        // For example, from taskFourTwo GoBack shows the task 4 buttons, and a second GoBack, now
        // from that button panel, reaches the main menu.
        if (previousPanel == tasksFourButtonsPanel || previousPanel == tasksFiveButtonsPanel)
        {
            ShowPanel(mainPanelBtn);
            // Enabled after ShowPanel because ShowPanel has just hidden it, while the recorded
            // panel stays mainPanelBtn.
            tasks12345.SetActive(true);
        }
        else if (previousPanel == taskFourOne || previousPanel == taskFourTwo || previousPanel == taskFourThree)
        {
            ShowPanel(tasksFourButtonsPanel);
        }
        else if (previousPanel == taskFiveOne || previousPanel == taskFiveTwo || previousPanel == taskFiveThree)
        {
            ShowPanel(tasksFiveButtonsPanel);
        }
        else
        {
            // A task 1–3 panel, the main menu or any unlisted panel all lead back here.
            ShowPanel(mainPanelBtn);
            tasks12345.SetActive(true);
        }
    }
}
