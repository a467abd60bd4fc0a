/*
 * Each test starts one lab 10–12 script through Play with a list of steps, such as field=value
 * entries, button and method names and run=seconds. It then reads back texts, positions,
 * velocities and active flags, and scene.Do goes on in the same scene with further steps. Expected
 * numbers are worked from the lab formulas with g = 9.81, so each assertion pins down a formula, a
 * rounding or a layout choice of the script it runs.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using static Helpers;

public class Lab10To12Tests
{
    [Fact]
    public void HorizontalPushStartsOnlyAboveFriction()
    {
        // Friction is 0.5 · 5 kg · 9.81 = 24.525 N; the 200 N push exceeds it, and the expected
        // velocity is 200 / 5 = 40 on z.
        Scene scene = Play("Laba10_HorizontalFrictionTest", "+Rigidbody", "massInputField=5", "forceInputField=200",
            "frictionInputField=0.5", "applyButton", "startButton");
        Rigidbody body = scene.Body("Laba10_HorizontalFrictionTest");
        Assert.Equal(24.525f, scene.Number("friction_Force"), 3);
        Assert.Equal(new Vector3(0f, 0f, 40f), body.linearVelocity);

        // Moving the body to z 3 and calling ResetPosition must bring it back to the origin with
        // no velocity left.
        scene.Do("Laba10_HorizontalFrictionTest.position=0,0,3", "ResetPosition");
        Assert.Equal(Vector3.zero, body.position);
        Assert.Equal(Vector3.zero, body.linearVelocity);

        // 20 N is below the 24.525 N of friction, so the body must stay still.
        scene.Do("forceInputField=20", "applyButton", "startButton");
        Assert.Equal(Vector3.zero, body.linearVelocity);

        // With the mass field emptied, 200 N still gives 40, the same as with 5 kg, so an empty
        // mass does not block the push.
        scene.Do("massInputField=", "forceInputField=200", "applyButton", "startButton");
        Assert.Equal(new Vector3(0f, 0f, 40f), body.linearVelocity);
    }

    [Fact]
    public void InclinedPushGoesDownThePlaneWithTheExcessOverFriction()
    {
        Scene scene = Play("Laba10_InclinedPlaneFriction", "+Rigidbody", "spawnPoint@0,2,1", "massInputField=3", "forceInputField=56",
            "frictionInputField=1", "angleInputField=30", "applyButton", "startButton");
        var script = (Laba10_InclinedPlaneFriction)scene.Script;
        // Friction on the slope is 3 · 9.81 · cos 30° ≈ 25.49 N, and the label shows it as its
        // third space-separated word.
        float friction = 3f * 9.81f * Mathf.Cos(30f * Mathf.Deg2Rad);
        // A 30° input must leave the plane at 60° about z, and both friction values of the
        // material at 1.
        Assert.Equal(60f, scene["plane"].transform.eulerAngles.z, 3);
        Assert.Equal(1f, script.frictionMaterial.dynamicFriction);
        Assert.Equal(1f, script.frictionMaterial.staticFriction);
        Assert.Equal(friction, float.Parse(scene.Text("friction_Force").Split(' ')[2]), 3);
        Assert.Equal(new Vector3(0f, 2f, 1f), scene.Position("Laba10_InclinedPlaneFriction"));
        // The expected velocity is the excess over friction, (56 − 25.49) / 3 ≈ 10.17 m/s, along
        // −plane.up, starting from the spawn point.
        Near(-scene["plane"].transform.up * (56f - friction) / 3f, scene.Body("Laba10_InclinedPlaneFriction").linearVelocity);

        // 10 N is below the ≈25.49 N of friction, so the body must not move.
        scene.Do("forceInputField=10", "applyButton", "startButton");
        Assert.Equal(Vector3.zero, scene.Body("Laba10_InclinedPlaneFriction").linearVelocity);
    }

    /// <summary>
    /// a = 9.81 · (m2 − m1 sin 30° − 0.4 · m1 cos 30°) / (m1 + m2). For m2 = 10 that is 9.81 ·
    /// 5.768 / 15 ≈ 3.772. For m2 = 2 it is 9.81 · (−2.232) / 7 ≈ −3.13, which is shown but leaves
    /// both cubes at rest. After one second, cube1 moves at a along plane.up and cube2 at a
    /// downward, and speedText shows a with two decimals.
    /// </summary>
    [Theory]
    [InlineData("10", "a: 3.77 м/с²\nДвижение началось — cube2 тянет cube1 вверх.", 3.772f)]
    [InlineData("2", "a: -3.13 м/с²\nНедостаточно массы — система в покое.", 0f)]
    public void HangingMassPullsTheCubeUpTheSlopeOnlyWhenHeavyEnough(string mass2, string shown, float acceleration)
    {
        Scene scene = Play("Laba10_TwoMassesInclined", "cube1:Rigidbody", "cube2:Rigidbody", "mass1Field=5", "mass2Field=" + mass2,
            "addedMassField=0", "frictionField=0.4", "angleField=30", "startButton", "run=1");
        Vector3 cube1 = scene.Body("cube1").linearVelocity;
        Assert.Equal(shown, scene.Text("debugText"));
        Near(scene["plane"].transform.up * acceleration, cube1, 0.02f);
        Near(Vector3.down * acceleration, scene.Body("cube2").linearVelocity, 0.02f);
        Assert.Equal($"{acceleration:F2}", scene.Text("speedText"));
        Assert.Equal(RigidbodyConstraints.FreezePositionZ, scene.Body("cube1").constraints);
    }

    [Fact]
    public void TaskButtonsSwitchCamerasAndTakeTaskLeavesOneScript()
    {
        Scene scene = Play("Laba10_CameraAndSurfaceSwitcher", "task1:Laba10_HorizontalFrictionTest,Rigidbody",
            "task2:Laba10_InclinedPlaneFriction,Rigidbody", "task3:Laba10_TwoMassesInclined");
        var switcher = (Laba10_CameraAndSurfaceSwitcher)scene.Script;
        Assert.True(scene["topCamera"].activeSelf && !scene["sideCamera"].activeSelf);
        scene.Do("task3Button");
        Assert.True(!scene["topCamera"].activeSelf && scene["sideCamera"].activeSelf);
        scene.Do("task1Button", "task2Button");
        Assert.True(!scene["topCamera"].activeSelf && scene["sideCamera"].activeSelf);

        // Each TakeTask call must enable exactly its own script among task1 to task3 and disable
        // the other two.
        bool[] Enabled(string take)
        {
            scene.Do(take);
            return new Behaviour[] { switcher.task1, switcher.task2, switcher.task3 }.Select(t => t.enabled).ToArray();
        }
        Assert.Equal(new[] { false, true, false }, Enabled("TakeTaskTwo"));
        Assert.Equal(new[] { false, false, true }, Enabled("TakeTaskThree"));
        Assert.Equal(new[] { true, false, false }, Enabled("TakeTaskOne"));
    }

    /// <summary>
    /// Direct children of the named object, in their order.
    /// </summary>
    private static Transform[] Children(Scene scene, string name) => scene[name].transform.Cast<Transform>().ToArray();

    [Fact]
    public void GearPairShowsRatioSpeedsAndDiametersAndTurns()
    {
        // n1 = 3.14159 · 60 / 2π = 30 rpm. With z1 = 2 and z2 = 4, u = 2, ω2 = −3.14159 / 2 ≈
        // −1.57 and n2 = −15, with the sign marking the opposite turn. Diameters are module times
        // teeth: 2 · 2 = 4 and 2 · 4 = 8 mm.
        Scene scene = Play("Laba11_GearCalculator", "z=4", "z2=6", "inputOmega=3.14159", "inputZ1=2", "inputZ2=4", "inputModule1=2",
            "inputModule2=2", "calculateButton", "run=1");
        string shown = scene.Text("outputText");
        Assert.Contains("n1 = 30.00 об/мин", shown);
        Assert.Contains("ω2 = -1.57 рад/с, n2 = -15.00 об/мин", shown);
        Assert.Contains("u = 2.00", shown);
        Assert.Contains("d1 = 4 мм, d2 = 8 мм", shown);
        // Each gear gets one tooth child per entered count, 2 and 4, not the earlier z=4 and z2=6,
        // and the driven gear's teeth sit 0.5 from its centre.
        Assert.Equal(new[] { "Tooth_0", "Tooth_1" }, Children(scene, "Laba11_GearCalculator").Select(t => t.name));
        Assert.Equal(4, Children(scene, "connectedGearObject").Length);
        Assert.All(Children(scene, "connectedGearObject"), t => Assert.Equal(0.5f, t.localPosition.magnitude, 4));
        // After one second the driving gear has turned π rad = 180°, and the driven one −90°, read
        // back as 270°.
        Assert.Equal(180f, scene["Laba11_GearCalculator"].transform.eulerAngles.y, 1);
        Assert.Equal(270f, scene["connectedGearObject"].transform.eulerAngles.y, 1);

        // Stop holds the rotation; Play resumes it, and half a second adds 90° to give 270°.
        scene.Do("Stop", "run=1");
        Assert.Equal(180f, scene["Laba11_GearCalculator"].transform.eulerAngles.y, 1);
        scene.Do("Play", "run=0.5");
        Assert.Equal(270f, scene["Laba11_GearCalculator"].transform.eulerAngles.y, 1);

        // Unequal modules 2 and 3 are refused, and a non-numeric tooth count gives the input
        // error; TakeTaskOne then hides gm and TakeTaskTwo shows it again.
        scene.Do("inputModule2=3", "calculateButton");
        Assert.Equal("❌ Ошибка: модули колес не совпадают. Зацепление невозможно.", scene.Text("outputText"));
        scene.Do("inputZ2=много", "calculateButton", "TakeTaskOne");
        Assert.Equal("❌ Ошибка: неверный ввод.", scene.Text("outputText"));
        Assert.False(scene["gm"].activeSelf);
        scene.Do("TakeTaskTwo");
        Assert.True(scene["gm"].activeSelf);
    }

    [Fact]
    public void TeethGeneratorPlacesTeethAroundTheGearFacingOut()
    {
        // Four teeth on radius 2: each sits 2 from the centre, with its forward axis along its own
        // offset, pointing outward.
        Scene scene = Play("Laba11_GearTeethGenerator", "numberOfTeeth=4", "gearRadius=2");
        Transform[] teeth = Children(scene, "Laba11_GearTeethGenerator");
        Assert.Equal(4, teeth.Length);
        Assert.All(teeth, t => Near(t.localPosition.normalized, t.forward));
        Assert.All(teeth, t => Assert.Equal(2f, t.localPosition.magnitude, 4));
    }

    [Fact]
    public void GearboxMultipliesTheStageRatios()
    {
        // One AddStageInput call must leave three stage rows, labelled Передача 1 to 3. The stage
        // ratios 40/20 = 2, 15/10 = 1.5 and 1/2 = 0.5 multiply to u = 1.5, so the output is ω = 10
        // / 1.5 ≈ 6.67 rad/s and n = 6.67 · 60 / 2π ≈ 63.66 rpm.
        Scene scene = Play("Laba11_GearboxCalculator", "stageInputPrefab:GearStageInput", "inputOmegaField=10", "AddStageInput",
            "stageInputs[0].zDrivingField=20", "stageInputs[0].zDrivenField=40", "stageInputs[1].zDrivingField=10",
            "stageInputs[1].zDrivenField=15", "stageInputs[2].zDrivingField=2", "stageInputs[2].zDrivenField=1", "calculateButton", "run=1");
        var labels = Named("number_layout").Where(g => g.transform.parent.name == "stageInputPrefab(Clone)");
        Assert.Equal(new[] { "Передача 1", "Передача 2", "Передача 3" }, labels.Select(g => g.GetComponent<TMPro.TMP_Text>().text));
        Assert.Contains("u = 1.50", scene.Text("resultText"));
        Assert.Contains("Выход: ω = 6.67 рад/с, n = 63.66 об/мин", scene.Text("resultText"));
        // After one second the input shaft has turned 10 rad ≈ 573°, read as ≈ 213°, and the
        // output shaft 6.67 rad ≈ 382°, read as ≈ 22°.
        Assert.Equal(10f * Mathf.Rad2Deg % 360f, scene["inputShaft"].transform.eulerAngles.y, 1);
        Assert.Equal(10f / 1.5f * Mathf.Rad2Deg % 360f, scene["outputShaft"].transform.eulerAngles.y, 1);

        // Zero teeth in stage 2 give an error naming that stage; TakeTaskTwo hides both gm objects
        // and TakeTaskOne shows them again.
        scene.Do("stageInputs[1].zDrivingField=0", "calculateButton", "TakeTaskTwo");
        Assert.Equal("❌ Ошибка в передаче 2", scene.Text("resultText"));
        Assert.False(scene["gm1"].activeSelf || scene["gm2"].activeSelf);
        scene.Do("TakeTaskOne");
        Assert.True(scene["gm1"].activeSelf && scene["gm2"].activeSelf);
    }

    /// <summary>
    /// A body of density ρ2 in liquid of 1000, with the surface scaled to 10 on y, after eight
    /// seconds: a lighter body ends near y 5, a heavier one near −5 and an equal one near 1. A
    /// non-numeric density shows the input error and leaves the body at 0.
    /// </summary>
    [Theory]
    [InlineData("500", "Всплывает!", 5f)]
    [InlineData("2000", "Тонет!", -5f)]
    [InlineData("1000", "Объект в равновесии.", 1f)]
    [InlineData("x", "Ошибка: проверьте ввод.", 0f)]
    public void FloatingBodyRisesSinksOrStays(string rho2, string shown, float depth)
    {
        Scene scene = Play("Laba12_FloatingSimulation", "liquidSurface.localScale=1,10,1", "inputRho1=1000", "inputRho2=" + rho2,
            "inputVolume=1", "startButton", "run=8");
        Assert.Equal(shown, scene.Text("resultText"));
        Assert.Equal(depth, scene.Position("floatingObject").y, 0.05f);
    }

    [Fact]
    public void SliderDensityFloatsOrSinksTheSwimmingBody()
    {
        // Density 500 from the slider against liquid of 1000 must be echoed in the label and float
        // the body to y 2, with the surface scaled to 4 on y, while it reaches x ≈ 4. A density of
        // 2000 then sinks it to −1.5.
        Scene scene = Play("Laba12_FloatingObjectController", "liquidSurface.localScale=10,4,1", "densitySlider=500", "inputRho1=1000",
            "inputVolume=1", "startButton", "run=3");
        Assert.Equal("ρ2: 500 кг/м³", scene.Text("densityValueText"));
        Assert.Equal(2f, scene.Position("floatingObject").y, 3);
        Assert.Equal(4f, scene.Position("floatingObject").x, 0.1f);

        scene.Do("densitySlider=2000", "startButton", "run=3");
        Assert.Equal(-1.5f, scene.Position("floatingObject").y, 3);

        // A liquid density of 0 is refused: the message goes to the Debug log, and the body must
        // not move during the next second.
        string log = Log(() => scene.Do("inputRho1=0", "startButton"));
        Vector3 stopped = scene.Position("floatingObject");
        scene.Do("run=1");
        Assert.Equal(stopped, scene.Position("floatingObject"));
        Assert.Contains("Неверный ввод плотности жидкости", log);
    }

    [Fact]
    public void PressLiftsTheLoadOnlyWithEnoughForce()
    {
        // The lifting force is F · S2 / S1 = 100 · 10 / 1 = 1000 N, above the load's 100 · 9.81 =
        // 981 N. After two seconds the large piston and the load stand at y 0.5 and the small
        // piston at −0.5.
        Scene scene = Play("Laba12_HydraulicPress", "inputMass=100", "inputForce=100", "inputS1=1", "inputS2=10", "calculateButton", "run=2");
        Assert.StartsWith("Объект поднимается!\nСила подъема: 1000.00 Н", scene.Text("resultText"));
        Assert.Equal(0.5f, scene.Position("largePiston").y, 0.02f);
        Assert.Equal(0.5f, scene.Position("objectOnLargePiston").y, 0.02f);
        Assert.Equal(-0.5f, scene.Position("smallPiston").y, 0.02f);

        // 10 N gives only 100 N, so the large piston stays at 0; a non-numeric area then gives the
        // data error.
        scene.Do("inputForce=10", "calculateButton", "run=2");
        Assert.StartsWith("Недостаточно силы.", scene.Text("resultText"));
        Assert.Equal(0f, scene.Position("largePiston").y);

        scene.Do("inputS1=один", "calculateButton");
        Assert.Equal("Ошибка: проверьте введённые данные.", scene.Text("resultText"));
    }

    [Fact]
    public void SwithTasksEnablesOneTaskScript()
    {
        // Of task2 and task3, each TakeTask call must leave only its own script enabled.
        Scene scene = Play("Laba12_SwithTasks", "TakeTaskThree");
        var tasks = (Laba12_SwithTasks)scene.Script;
        Assert.True(!tasks.task2.enabled && tasks.task3.enabled);
        scene.Do("TakeTaskTwo");
        Assert.True(tasks.task2.enabled && !tasks.task3.enabled);
    }
}
