using System.IO;
using Example;
using TMPro;
using UnityEngine;
using Xunit;

// The scene is static, so tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Lab1Tests
{
    internal static string Text(Scene scene, string name) =>
        scene[name].GetComponent<TMP_Text>()?.text ?? scene[name].GetComponent<TMP_InputField>().text;

    internal static Scene Play(string script, params string[] tokens) => new Scene(TextWriter.Null, script, tokens);

    [Fact]
    public void TaskOneMovesTheCarAtConstantSpeed()
    {
        Scene scene = Play("Task_One", "velocityInput=10", "StartMovement", "run=2.5");
        Assert.Equal("2.50 сек", Text(scene, "timeText"));
        Assert.Equal("25.00 м", Text(scene, "pathText"));
        Assert.Equal(25f, scene["car"].transform.position.z, 3);

        scene.Do("StopMovement", "velocityInput=abc", "StartMovement");
        Assert.Equal(0f, scene["car"].transform.position.z);
        Assert.Equal("Ошибка ввода скорости!", Text(scene, "pathText"));
    }
}
