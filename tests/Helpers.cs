/*
 * Play starts a Scene for one script and its steps, passing TextWriter.Null as its writer. The
 * extension methods read texts, numbers, positions and bodies of scene objects by name. Log
 * restores the previous error writer in a finally block, so a throwing action cannot leave later
 * tests writing into its buffer.
 */
using System;
using System.IO;
using System.Linq;
using Example;
using TMPro;
using UnityEngine;
using Xunit;

// The scene is static, so tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

internal static class Helpers
{
    public static Scene Play(string script, params string[] tokens) => new Scene(TextWriter.Null, true, script, tokens);

    // What Debug writes to standard error while the action runs.
    public static string Log(Action action)
    {
        TextWriter previous = Console.Error;
        var log = new StringWriter();
        Console.SetError(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetError(previous);
        }
        return log.ToString();
    }

    /// <summary>
    /// Where GetComponent gives null for TMP_Text, the input field's text is read instead, so one
    /// call serves both labels and input fields.
    /// </summary>
    public static string Text(this Scene scene, string name) =>
        scene[name].GetComponent<TMP_Text>()?.text ?? scene[name].GetComponent<TMP_InputField>().text;

    public static float Number(this Scene scene, string name) => float.Parse(scene.Text(name));
    public static Vector3 Position(this Scene scene, string name) => scene[name].transform.position;
    public static Rigidbody Body(this Scene scene, string name) => scene[name].GetComponent<Rigidbody>();

    public static Vector3[] Points(LineRenderer line) => Enumerable.Range(0, line.positionCount).Select(line.GetPosition).ToArray();

    public static GameObject[] Named(string name) => Host.Objects.Where(g => g.name == name).ToArray();

    public static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f) =>
        Assert.True(Vector3.Distance(expected, actual) < tolerance, $"expected {expected}, got {actual}");
}
