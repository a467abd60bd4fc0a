/*
 * Each test starts one lab 1–5 motion or menu script through Play with field values, method calls
 * and run=seconds. It then compares texts, positions and active panels with hand-worked
 * kinematics. Inputs are set as strings, so a letter, an empty field or an out-of-range number
 * must make the script write its error text. Several cases check that the error lands in a field
 * other than the one that was wrong.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using static Helpers;

public class Lab1To5Tests
{
    private const string SpeedError = "Ошибка ввода скорости!";
    private const string CoordinateError = "Ошибка ввода координат!";
    private const string BoostError = "Ошибка ввода ускорения!";

    [Fact]
    public void TaskOneMovesTheCarAtConstantSpeed()
    {
        // 10 m/s for 2.5 s gives 25 m, shown with two decimals, and the car reaches z 25.
        Scene scene = Play("Task_One", "velocityInput=10", "StartMovement", "run=2.5");
        Assert.Equal("2.50 сек", scene.Text("timeText"));
        Assert.Equal("25.00 м", scene.Text("pathText"));
        Assert.Equal(25f, scene.Position("car").z, 3);

        // After StopMovement, a bad speed must put the car back at the origin and the error into
        // pathText.
        scene.Do("StopMovement", "velocityInput=abc", "StartMovement");
        Assert.Equal(Vector3.zero, scene.Position("car"));
        Assert.Equal(SpeedError, scene.Text("pathText"));
    }

    [Fact]
    public void TaskTwoCountsTheCoordinateFromItsStart()
    {
        // x = 5 + 2 · 3 = 11, and the path is 2 · 3 = 6.
        Scene scene = Play("Task_Two", "velocityInput=2", "coordinateInput=5", "StartMovement", "run=3");
        Assert.Equal("11.00", scene.Text("coordinateText"));
        Assert.Equal("6.00 м", scene.Text("pathText"));

        scene.Do("coordinateInput=x", "StartMovement");
        Assert.Equal("Ошибка ввода координаты!", scene.Text("coordinateText"));
    }

    [Fact]
    public void TaskThreeAcceleratesAndSumsThePathBothWays()
    {
        // v = 4 − 2 · 4 = −4 and x = 1 + 4 · 4 − 4² = 1. The car turns at t = 2 after 4 m and
        // comes back 4 m, so the path is 8, counting both legs rather than the net 0.
        Scene scene = Play("Task_Three", "velocityInput=4", "coordinateInput=1", "boostInput=-2", "StartMovement", "run=4");
        Assert.Equal("-4.00 м/c", scene.Text("speedText"));
        Assert.Equal("1.00", scene.Text("coordinateText"));
        Assert.Equal("8.00 м", scene.Text("pathText"));

        // The acceleration error replaces the text of boostInput itself.
        scene.Do("boostInput=q", "StartMovement");
        Assert.Equal("Ошибка ввода ускорения!", scene.Text("boostInput"));
    }

    [Fact]
    public void TaskFourOneMovesOnXAndZ()
    {
        // Each axis moves on its own: 3 · 2 = 6 on x and 4 · 2 = 8 on z.
        Scene scene = Play("Task_Four_One", "velocityInputX=3", "velocityInputZ=4", "StartMovement", "run=2");
        Assert.Equal("X: 6.00 м, Z: 8.00 м", scene.Text("pathText"));
        Near(new Vector3(6f, 0f, 8f), scene.Position("car"));

        scene.Do("velocityInputZ=v", "StartMovement");
        Assert.Equal(SpeedError, scene.Text("pathText"));
    }

    [Fact]
    public void TaskFourTwoShowsCoordinatesOnXAndZ()
    {
        // The shown coordinates add the start, x = −4 + 2 · 3 = 2 and z = 1, while the car moves
        // only by the distance covered, 6 on x.
        Scene scene = Play("Task_Four_Two", "velocityInputX=2", "velocityInputZ=0", "coordinateInputX=-4", "coordinateInputZ=1",
            "StartMovement", "run=3");
        Assert.Equal("X: 2.00", scene.Text("coordinateTextX"));
        Assert.Equal("Z: 1.00", scene.Text("coordinateTextZ"));
        Near(new Vector3(6f, 0f, 0f), scene.Position("car"));

        // A bad x coordinate is reported in coordinateTextZ.
        scene.Do("coordinateInputX=?", "StartMovement");
        Assert.Equal(CoordinateError, scene.Text("coordinateTextZ"));
    }

    [Fact]
    public void TaskFourThreeAcceleratesOnXAndZ()
    {
        // vx = 1 + 1 · 2 = 3, x = 0 + 1 · 2 + ½ · 1 · 2² = 4 and z = 1 + 2 · 2 = 5.
        Scene scene = Play("Task_Four_Three", "velocityInputX=1", "velocityInputZ=2", "coordinateInputX=0", "coordinateInputZ=1",
            "boostInputX=1", "boostInputZ=0", "StartMovement", "run=2");
        Assert.Equal("Vx: 3.00", scene.Text("speedTextX"));
        Assert.Equal("X: 4.00", scene.Text("coordinateTextX"));
        Assert.Equal("Z: 5.00", scene.Text("coordinateTextZ"));

        // A bad z acceleration is reported in boostInputX.
        scene.Do("boostInputZ=z", "StartMovement");
        Assert.Equal(BoostError, scene.Text("boostInputX"));
    }

    [Fact]
    public void TaskFiveOneMovesOnThreeAxes()
    {
        // Speeds of 1, 2 and 3 m/s for 2 s give 2, 4 and 6; an empty y speed is then refused.
        Scene scene = Play("Tasks_Five_One", "velocityInputX=1", "velocityInputY=2", "velocityInputZ=3", "StartMovement", "run=2");
        Assert.Equal("X=2.00, Y=4.00, Z=6.00", scene.Text("pathText"));
        Near(new Vector3(2f, 4f, 6f), scene.Position("car"));

        scene.Do("velocityInputY=", "StartMovement");
        Assert.Equal(SpeedError, scene.Text("pathText"));
    }

    [Fact]
    public void TaskFiveTwoShowsCoordinatesOnThreeAxes()
    {
        // x = 5 + 2 · 3 = 11, y = 0 + 1 · 3 = 3 and z stays −1; a bad y coordinate is reported in
        // coordinateTextX.
        Scene scene = Play("Task_Five_Two", "velocityInputX=2", "velocityInputY=1", "velocityInputZ=0",
            "coordinateInputX=5", "coordinateInputY=0", "coordinateInputZ=-1", "StartMovement", "run=3");
        Assert.Equal("X: 11.00", scene.Text("coordinateTextX"));
        Assert.Equal("Y: 3.00", scene.Text("coordinateTextY"));
        Assert.Equal("Z: -1.00", scene.Text("coordinateTextZ"));

        scene.Do("coordinateInputY=y", "StartMovement");
        Assert.Equal(CoordinateError, scene.Text("coordinateTextX"));
    }

    [Fact]
    public void TaskFiveThreeAcceleratesOnThreeAxes()
    {
        // On x, v = 4 − 2 · 4 = −4 and x = 1 + 16 − 16 = 1, with a path of 4 out and 4 back = 8.
        // On y, the position is ½ · 1 · 4² = 8. A bad y acceleration is reported in boostInputZ.
        Scene scene = Play("Task_Five_Three", "velocityInputX=4", "velocityInputY=0", "velocityInputZ=0",
            "coordinateInputX=1", "coordinateInputY=0", "coordinateInputZ=0", "boostInputX=-2", "boostInputY=1", "boostInputZ=0",
            "StartMovement", "run=4");
        Assert.Equal("Vx: -4.00", scene.Text("speedTextX"));
        Assert.Equal("X: 1.00", scene.Text("coordinateTextX"));
        Assert.Equal("Y: 8.00", scene.Text("coordinateTextY"));
        Assert.StartsWith("X: 8.00", scene.Text("pathText"));

        scene.Do("boostInputY=b", "StartMovement");
        Assert.Equal(BoostError, scene.Text("boostInputZ"));
    }

    /// <summary>
    /// Each case runs its ShowPanel and GoBack calls, then requires the active objects other than
    /// the manager's own to be exactly the named set, in any order. Showing a task also shows
    /// mainTasksPanel, plus tasks4x or tasks5x for the fourth and fifth groups. In lab 1, GoBack
    /// from such a task shows mainPanelBtn with that group's button panel. From taskOne or a button
    /// panel it shows mainPanelBtn with tasks12345, and lab 3 shows tasks12 instead.
    /// </summary>
    [Theory]
    [InlineData("UI_Manager_1Lab", "ShowPanel(taskFourTwo)", "mainTasksPanel tasks4x taskFourTwo")]
    [InlineData("UI_Manager_1Lab", "ShowPanel(taskFiveOne)", "mainTasksPanel tasks5x taskFiveOne")]
    [InlineData("UI_Manager_1Lab", "ShowPanel(tasksFiveButtonsPanel)", "mainPanelBtn tasksFiveButtonsPanel")]
    [InlineData("UI_Manager_1Lab", "ShowPanel(taskTwo)", "mainTasksPanel taskTwo")]
    [InlineData("UI_Manager_1Lab", "ShowPanel(mainPanelBtn)", "mainPanelBtn")]
    [InlineData("UI_Manager_1Lab", "ShowPanel(taskFourThree) GoBack", "mainPanelBtn tasksFourButtonsPanel")]
    [InlineData("UI_Manager_1Lab", "ShowPanel(taskFiveTwo) GoBack", "mainPanelBtn tasksFiveButtonsPanel")]
    [InlineData("UI_Manager_1Lab", "ShowPanel(tasksFourButtonsPanel) GoBack", "mainPanelBtn tasks12345")]
    [InlineData("UI_Manager_1Lab", "ShowPanel(taskOne) GoBack", "mainPanelBtn tasks12345")]
    [InlineData("UI_Manager_2Lab", "ShowPanel(taskThree)", "mainTasksPanel taskThree")]
    [InlineData("UI_Manager_2Lab", "ShowPanel(tasks12345)", "tasks12345")]
    [InlineData("UI_Manager_2Lab", "ShowPanel(taskOne) GoBack", "mainPanelBtn tasks12345")]
    [InlineData("UI_Manger_3Lab", "ShowPanel(taskTwo)", "mainTasksPanel taskTwo")]
    [InlineData("UI_Manger_3Lab", "ShowPanel(mainTasksPanel)", "mainTasksPanel")]
    [InlineData("UI_Manger_3Lab", "ShowPanel(taskOne) GoBack", "mainPanelBtn tasks12")]
    public void PanelManagersShowOneBranch(string script, string steps, string shown)
    {
        Play(script, steps.Split(' '));
        var active = Host.Objects.Where(g => g.activeSelf && g.name != script).Select(g => g.name);
        Assert.Equal(shown.Split(' ').OrderBy(n => n), active.OrderBy(n => n));
    }

    [Theory]
    [InlineData("RoadSpawner", "roadPrefab", 0f)]
    [InlineData("SkySpawner", "skyPrefab", 150f)]
    public void SpawnersPlaceAPieceForThePlayerOnly(string script, string prefab, float height)
    {
        // The spawner is turned 90° about y and the end point sits at z 50. After both triggers
        // there is exactly one piece, at the end point (raised to 150 for the sky), facing +x like
        // the spawner.
        Scene scene = Play(script, script + ":Collider~0,90,0", "endPoint@0,0,50", "player:Collider#Player", "car:Collider",
            "OnTriggerEnter(car)", "OnTriggerEnter(player)", "run=9.9");
        GameObject piece = Assert.Single(Named(prefab + "(Clone)"));
        Near(new Vector3(0f, height, 50f), piece.transform.position);
        Near(Vector3.right, piece.transform.forward);

        // The piece still exists after 9.9 s and is gone by 10 s.
        scene.Do("run=0.1");
        Assert.Empty(Named(prefab + "(Clone)"));
    }

    [Fact]
    public void TaskOneOfLabTwoCirclesTheCentre()
    {
        // ω = 2π · 0.25 ≈ 1.57 and 0.25 · 4 = 1 turn. After one second the angle is π/2, so the
        // airplane sits 5 from the centre on z, at (1, 10, 6), keeping its own height.
        Scene scene = Play("Task1", "RadiusInput=5", "frequencyInput=0.25", "timeInput=4", "centr@1,0,1", "airplane@0,10,0",
            "StartMovement", "run=1");
        Assert.Equal("1.57", scene.Text("angularVelocityText"));
        Assert.Equal("1.00", scene.Text("RPTText"));
        Near(new Vector3(1f, 10f, 6f), scene.Position("airplane"));
    }

    [Fact]
    public void TaskTwoOfLabTwoShowsThePathAlongItsAngle()
    {
        // angle = 2π · 0.5 · 3 ≈ 9.42 rad and path = 2 · 9.42 ≈ 18.85 m. After 0.5 s the angle is
        // π/2, giving (0, 0, 2) on radius 2.
        Scene scene = Play("Task2", "RadiusInput=2", "frequencyInput=0.5", "timeInput=3", "StartMovement", "run=0.5");
        Assert.Equal("9.42 рад", scene.Text("angleText"));
        Assert.Equal("18.85 м", scene.Text("pathText"));
        Near(new Vector3(0f, 0f, 2f), scene.Position("airplane"));
    }

    [Fact]
    public void TaskThreeOfLabTwoShowsThePolarAngleFrom0To360()
    {
        // angle = 2π · 0.25 · 3 = 3π/2 = 270°, speed = 2π · 0.25 · 2 = π ≈ 3.14 m/s and turns =
        // 0.25 · 3 = 0.75; at 270° the airplane is at z −2.
        Scene scene = Play("Task3", "RadiusInput=2", "frequencyInput=0.25", "timeInput=3", "StartMovement", "run=3");
        Assert.Equal("270.00 град", scene.Text("angleText"));
        Assert.Equal("3.14 м/c", scene.Text("speedText"));
        Assert.Equal("3.00 c", scene.Text("timeText"));
        Assert.Equal("0.75", scene.Text("RPTText"));
        Near(new Vector3(0f, 0f, -2f), scene.Position("airplane"));

        // A negative radius is refused, and the shown speed keeps its earlier 3.14.
        scene.Do("RadiusInput=-1", "StartMovement", "run=1");
        Assert.Equal("3.14 м/c", scene.Text("speedText"));
    }

    /// <summary>
    /// Each case fills its fields, calls StartMovement and expects the text in the named field. In
    /// Task1, zero radius, negative time and zero frequency fail. In Laba3_Task1, t1 = 0 fails, t2
    /// equal to t1 fails and t3 equal to t2 fails. In Laba3_Task2, the letter for A leaves t1 at 0,
    /// and t3 below t1 fails. Zero or negative speed, a 90° angle, zero radius, negative height and
    /// zero acceleration fail in the labs 4 and 5 cases that try them.
    /// </summary>
    [Theory]
    [InlineData("Task1", "RadiusInput=0", "RadiusInput", "Ошибка ввода радиуса!")]
    [InlineData("Task1", "RadiusInput=1 timeInput=-1", "timeInput", "Ошибка ввода времени!")]
    [InlineData("Task1", "RadiusInput=1 timeInput=1 frequencyInput=0", "frequencyInput", "Ошибка ввода частоты!")]
    [InlineData("Laba3_Task1", "AInput=a", "AInput", "Ошибка ввода A!")]
    [InlineData("Laba3_Task1", "AInput=1 BInput=b", "BInput", "Ошибка ввода В!")]
    [InlineData("Laba3_Task1", "AInput=1 BInput=1 t1_Input=0", "t1_Input", "Ошибка ввода t1!")]
    [InlineData("Laba3_Task1", "AInput=1 BInput=1 t1_Input=2 t2_Input=2", "t2_Input", "Ошибка ввода t2!")]
    [InlineData("Laba3_Task1", "AInput=1 BInput=1 t1_Input=1 t2_Input=3 t3_Input=3", "t3_Input", "Ошибка ввода t3!")]
    [InlineData("Laba3_Task2", "AInput=a t1_Input=0", "t1_Input", "0")]
    [InlineData("Laba3_Task2", "AInput=1 BInput=1 CInput=1 DInput=1 t1_Input=1 t2_Input=3 t3_Input=0.5", "t3_Input", "Ошибка ввода t3!")]
    [InlineData("Laba4_Task1", "startSpeed=0", "startSpeed", SpeedError)]
    [InlineData("Laba4_Task1", "startSpeed=1 startTime=1 startRadius=1 startAngle=90", "startAngle", "Ошибка ввода угла!")]
    [InlineData("Laba4_Task2", "startSpeed=-1 startAcceleration=a", "startAcceleration", BoostError)]
    [InlineData("Laba4_Task2", "startSpeed=1 startAcceleration=0 startTime=1 startRadius=0", "startRadius", "Ошибка ввода радиуса!")]
    [InlineData("Laba4_Task3", "startSpeed=-1", "startSpeed", SpeedError)]
    [InlineData("Laba4_Task3", "startSpeed=1 startA=1 startB=b", "startB", "Ошибка ввода B!")]
    [InlineData("Laba5_Task1", "startSpeed=-2", "startSpeed", SpeedError)]
    [InlineData("Laba5_Task1", "startSpeed=2 startHeight=-1", "startHeight", "Ошибка ввода высоты!")]
    [InlineData("Laba5_Task1", "startSpeed=2 startHeight=1 startAngle=a", "startAngle", "Ошибка ввода угла!")]
    [InlineData("Laba5_Task2", "startHeight=1 startAcceleration=0", "startAcceleration", BoostError)]
    public void InputChecksShowTheirError(string script, string inputs, string field, string shown)
    {
        Scene scene = Play(script, inputs.Split(' ').Append("StartMovement").ToArray());
        Assert.Equal(shown, scene.Text(field));
    }

    [Fact]
    public void LabThreeTaskOneReportsAtT3()
    {
        // Before t1 = 1 the airplane has not moved; after 3.2 s in all, past t2 = 3, it ends near
        // z 12 with its y of 5 kept.
        Scene scene = Play("Laba3_Task1", "AInput=2", "BInput=6", "t1_Input=1", "t2_Input=3", "t3_Input=2", "airplane@0,5,0",
            "StartMovement", "run=0.9");
        Assert.Equal(new Vector3(0f, 5f, 0f), scene.Position("airplane"));

        scene.Do("run=2.3");
        Assert.Equal("2.00", scene.Text("PathText"));
        Assert.Equal("5.00", scene.Text("SpeedText"));
        Assert.Equal("8", scene.Text("BoostText"));
        Near(new Vector3(0f, 5f, 12f), scene.Position("airplane"), 0.1f);
    }

    [Fact]
    public void LabThreeTaskTwoMovesInTheYZPlane()
    {
        // The object ends near y 3.375 = 1.5³ and z 2.25 = 1.5², with t3 = 1.5, and x stays 0.
        Scene scene = Play("Laba3_Task2", "AInput=2", "BInput=0", "CInput=0", "DInput=6", "t1_Input=0.5", "t2_Input=2",
            "t3_Input=1.5", "StartMovement", "run=2.5");
        Assert.Equal("Z: 2.00", scene.Text("SpeedTextZ"));
        Assert.Equal("Y: 3.00", scene.Text("SpeedTextY"));
        Assert.Equal("Z: 2.00", scene.Text("BoostTextZ"));
        Assert.Equal("Y: 6.00", scene.Text("BoostTextY"));
        Assert.Equal("1.44", scene.Text("PathText"));
        Near(new Vector3(0f, 3.375f, 2.25f), scene.Position("objectTransform"), 0.05f);
    }

    [Fact]
    public void LabFourTaskOneClimbsAHelixForItsTime()
    {
        // The speed runs along the circle: an arc of 2 · 2 = 4 rad on radius 1, a height of 4 ·
        // tan 45° = 4 and a path of 4 / cos 45° ≈ 5.66.
        Scene scene = Play("Laba4_Task1", "startSpeed=2", "startTime=3", "startRadius=1", "startAngle=45", "StartMovement", "run=2");
        Assert.Equal("Время: 2.00 с", scene.Text("timeText"));
        Assert.Equal("Пройденный путь: 5.66 м", scene.Text("pathText"));
        Assert.Equal("Угол подъема: 45.00°", scene.Text("angleText"));
        Near(new Vector3(Mathf.Cos(4f), 4f, Mathf.Sin(4f)), scene.Position("plane"), 0.02f);

        // After 3.1 s, past the 3 s time, the plane must stop moving.
        scene.Do("run=1.1");
        Vector3 end = scene.Position("plane");
        scene.Do("run=1");
        Assert.Equal(end, scene.Position("plane"));
    }

    [Fact]
    public void LabFourTaskTwoAcceleratesAlongTheHelix()
    {
        // Along the circle, s = 1 · 1 + ½ · 0.5 · 1² = 1.25, so the path is 1.25 / cos 30° ≈ 1.44
        // and the height is path · sin 30° ≈ 0.72. coordText must match the plane's position to
        // two decimals.
        Scene scene = Play("Laba4_Task2", "startSpeed=1", "startAcceleration=0.5", "startTime=2", "startRadius=2", "startAngle=30",
            "StartMovement", "run=1");
        Vector3 p = scene.Position("plane");
        Assert.Equal($"X={p.x:F2}, Y={p.y:F2}, Z={p.z:F2}", scene.Text("coordText"));
        float path = float.Parse(scene.Text("pathText").Split(' ')[0]);
        Assert.Equal(1.25f / Mathf.Cos(30f * Mathf.Deg2Rad), path, 0.02f);
        Assert.Equal(Mathf.Sin(30f * Mathf.Deg2Rad) * path, p.y, 0.02f);
    }

    [Fact]
    public void LabFourTaskThreeAddsTheSecondCoefficient()
    {
        // s = 1 · 0.5 + ½ · 2 · 0.5² + 2 · 0.5³ / 6 ≈ 0.792, and path = s / cos 30° ≈ 0.91, read
        // as the third word of pathText.
        Scene scene = Play("Laba4_Task3", "startSpeed=1", "startA=2", "startB=2", "startTime=1", "startRadius=2", "startAngle=30",
            "StartMovement", "run=0.5");
        float path = float.Parse(scene.Text("pathText").Split(' ')[2]);
        Assert.Equal((0.5f + 0.25f + 0.125f / 3f) / Mathf.Cos(30f * Mathf.Deg2Rad), path, 0.05f);
    }

    [Fact]
    public void LabFiveTaskOneShowsTimeAndRangeAtOnce()
    {
        // vy = 10 sin 30° = 5 and vx ≈ 8.66. Then t = (5 + √(25 + 2 · 9.81 · 5)) / 9.81 ≈ 1.64 s
        // and range ≈ 8.66 · 1.64 ≈ 14.21 m, both shown as soon as StartMovement runs.
        Scene scene = Play("Laba5_Task1", "startSpeed=10", "startHeight=5", "startAngle=30", "StartMovement");
        Assert.Equal("1.64 сек", scene.Text("timeText"));
        Assert.Equal("14.21 м", scene.Text("rangeText"));

        // After 2 s the plane has landed at y 0, near z 14.21.
        scene.Do("run=2");
        Assert.Equal(0f, scene.Position("plane").y);
        Assert.Equal(14.21f, scene.Position("plane").z, 0.2f);
    }

    [Fact]
    public void LabFiveTaskTwoShowsAverageAndFinalSpeed()
    {
        // t = √(2 · 19.62 / 9.81) = 2 s and range = 5 · 2 = 10 m. The average is √(19.62² + 10²) /
        // 2 ≈ 11.01, and the final speed is √(5² + (9.81 · 2)²) ≈ 20.25.
        Scene scene = Play("Laba5_Task2", "startHeight=19.62", "startAngle=0", "startAcceleration=5", "StartMovement");
        Assert.Equal("2.00 сек", scene.Text("timeText"));
        Assert.Equal("10.00 м", scene.Text("rangeText"));
        Assert.Equal("11.01 м/с", scene.Text("avgSpeedText"));
        Assert.Equal("20.25 м/с", scene.Text("finalSpeedText"));
    }

    [Fact]
    public void LabFiveTaskThreeSlidesOnAfterLanding()
    {
        // With 10 entered as acceleration, the landing matches the 10 m/s throw at 30° from 5 m,
        // near z 14.21 after 1.64 s, and the total path reads 16.69 m.
        Scene scene = Play("Laba5_Task3", "startHeight=5", "startAngle=30", "startAcceleration=10", "StartMovement", "run=1.64");
        Assert.Equal("16.69 м", scene.Text("totalPathText"));
        Assert.Equal(0f, scene.Position("plane").y);
        Assert.Equal(14.21f, scene.Position("plane").z, 0.1f);

        float landed = scene.Position("plane").z;
        // After landing, the plane keeps sliding along z, more than 1 m in the next second, and
        // stays at y 0.
        scene.Do("run=1");
        Assert.True(scene.Position("plane").z > landed + 1f);
        Assert.Equal(0f, scene.Position("plane").y);
    }
}
