/*
 * Checks the lab scripts end to end: each test builds a scene with Play from a script name and
 * setup steps, drives it further with scene.Do, and asserts on bodies, texts, positions, renderer
 * colours and line-renderer points. The shared Balls and Layers step lists are concatenated with
 * per-test steps, so their order matters. The scenes stand alone and share no state, apart from
 * Time.timeScale, which the slider test sets and then returns to 1.
 */
using System;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using static Helpers;

public class Lab6To9Tests
{
    /// <summary>
    /// Two balls ten units apart on z with matching components, used as the base setup for both
    /// ball tests.
    /// </summary>
    private static readonly string[] Balls =
    {
        "BallOne:Rigidbody,Laba6_BallCollisionReporter#Ball@0,0,0", "BallTwo:Rigidbody,Laba6_BallCollisionReporter#Ball@0,0,10"
    };

    [Fact]
    public void BallsStartTowardEachOtherAndReportTheirSpeedsOnImpact()
    {
        // BallTwo starts at z=10, so +3 for BallOne and -1 for BallTwo means they close on each
        // other.
        Scene scene = Play("Laba6_Task1", Balls.Concat(new[] { "floor@0,-1,0", "GetMassTwo", "startSpeedOne=3", "startSpeedTwo=1", "StartMovement" }).ToArray());
        Assert.Equal(new Vector3(0f, 0f, 3f), scene.Body("BallOne").linearVelocity);
        Assert.Equal(new Vector3(0f, 0f, -1f), scene.Body("BallTwo").linearVelocity);
        // GetMassTwo is the preset that gives BallTwo a mass of 1000.
        Assert.Equal(1000f, scene.Body("BallTwo").mass);

        // A collision with the floor must leave the speed text empty; only contact with the other
        // ball reports speeds.
        scene.Do("BallOne.position=0,0,4", "BallOne.OnCollisionEnter(floor)");
        Assert.Equal("", scene.Text("speedOneText"));
        scene.Do("BallOne.OnCollisionEnter(BallTwo)", "StartMovement");
        // The reported values are the start speeds, written with two decimals.
        Assert.Equal("3.00", scene.Text("speedOneText"));
        Assert.Equal("1.00", scene.Text("speedTwoText"));
        // Pressing StartMovement again puts BallOne back at the origin, even though it was moved
        // to z=4.
        Assert.Equal(Vector3.zero, scene.Position("BallOne"));

        // A start speed of zero is rejected, and the error message goes into the input field
        // itself.
        scene.Do("startSpeedOne=0", "StartMovement");
        Assert.Equal("Ошибка ввода скорости!", scene.Text("startSpeedOne"));
    }

    [Fact]
    public void MassButtonsAndTheOffCentreHit()
    {
        // GetMassThree gives the pair masses of 50 and 10.
        Scene scene = Play("Laba6_Task1", Balls.Concat(new[] { "GetMassThree" }).ToArray());
        Assert.Equal(50f, scene.Body("BallOne").mass);
        Assert.Equal(10f, scene.Body("BallTwo").mass);

        // GetMassFour gives equal masses, offsets BallOne sideways by 0.45 on x and sets BallTwo
        // at rest at z=5. That is the off-centre hit, and only BallOne takes the speed of 4.
        scene.Do("GetMassOne", "startSpeedOne=4", "GetMassFour");
        Assert.Equal(10f, scene.Body("BallOne").mass);
        Assert.Equal(10f, scene.Body("BallTwo").mass);
        Near(new Vector3(0.45f, 0f, 0f), scene.Position("BallOne"));
        Near(new Vector3(0f, 0f, 5f), scene.Position("BallTwo"));
        Assert.Equal(new Vector3(0f, 0f, 4f), scene.Body("BallOne").linearVelocity);
        Assert.Equal(Vector3.zero, scene.Body("BallTwo").linearVelocity);
    }

    [Fact]
    public void BallIsLaunchedAtTheSliderAngleAndStopFreezesTime()
    {
        // With the slider at 90° and speed 5, the launch velocity turns out to be (-5,0,0), so 90°
        // swings the launch direction onto -x.
        Scene scene = Play("Laba7_MovementController", "rb:Rigidbody@1,0,2", "angleSlider=90", "startSpeed=5", "run=0.02");
        Assert.Equal("Угол: 90°", scene.Text("angleText"));

        // Stop freezes time with timeScale 0, and StartMovement has to restore it to 1 as well as
        // reset the body to its start (1,0,2).
        scene.Do("rb.position=3,0,3", "Stop");
        Assert.Equal(0f, Time.timeScale);
        scene.Do("StartMovement");
        Assert.Equal(1f, Time.timeScale);
        Near(new Vector3(-5f, 0f, 0f), scene.Body("rb").linearVelocity);
        Assert.Equal(new Vector3(1f, 0f, 2f), scene.Position("rb"));

        // A negative speed is also rejected.
        scene.Do("startSpeed=-5", "StartMovement");
        Assert.Equal("Ошибка ввода скорости!", scene.Text("startSpeed"));
    }

    [Theory]
    [InlineData("Wall", 3f, -4f)]
    [InlineData("SpeedBoostObstacle", 3.6f, -4.8f)]
    [InlineData("Untagged", 3f, 0f)]
    public void CollisionHandlerReflectsOffWallsAndObstacles(string tag, float x, float z)
    {
        // The engine has already taken the normal part away when the callback runs.
        Scene scene = Play("Laba7_CollisionHandler", "rb.linearVelocity=3,0,4", "wall#" + tag, "run=0.02", "rb.linearVelocity=3,0,0",
            "OnCollisionEnter(wall;0,0,-1)");
        // The velocity is (3,0,4) through the step and is then cut to (3,0,0), so the result has
        // to come from the speed held before impact. A Wall reflects it to (3,0,-4), a
        // SpeedBoostObstacle scales that by 1.2 to (3.6,0,-4.8), and an untagged collider leaves
        // (3,0,0) unchanged.
        Near(new Vector3(x, 0f, z), scene.Body("rb").linearVelocity);

        scene.Do("rb.linearVelocity=3,0,4", "bounceFactor=0.5", "run=0.02", "rb.linearVelocity=3,0,0", "OnCollisionEnter(wall;0,0,-1)");
        // bounceFactor 0.5 halves the whole reflected vector for tagged colliders, for example
        // Wall gives (1.5,0,-2); the untagged case is unaffected.
        Near(new Vector3(x, 0f, z) * (tag == "Untagged" ? 1f : 0.5f), scene.Body("rb").linearVelocity);
    }

    [Fact]
    public void FinishTurnsGreenForThePlayerAndNewGameRestoresIt()
    {
        // The untagged ball enters first and must not recolour the finish; only the Player tag
        // turns it green.
        Scene scene = Play("Laba7_FinishCollision", "+Renderer", "ball:Collider", "player:Collider#Player", "OnTriggerEnter(ball)");
        Renderer finish = scene["Laba7_FinishCollision"].GetComponent<Renderer>();
        Color start = finish.material.color;
        Assert.NotEqual(Color.green, start);

        scene.Do("OnTriggerEnter(player)");
        Assert.Equal(Color.green, finish.material.color);
        // newGame restores the colour read before any trigger.
        scene.Do("newGame");
        Assert.Equal(start, finish.material.color);
    }

    [Theory]
    [InlineData("Laba7_ObstacleSpawner")]
    [InlineData("Laba7_SpawnerTwo")]
    public void SpawnersPlaceObstaclesApartInTheirArea(string script)
    {
        // The spawner sits at x=10 with an 8 by 6 area, so x must fall in 6..14 and z in -3..3.
        // SpawnObstacles is called twice with a step between, yet five clones remain, so each call
        // replaces the earlier obstacles.
        Scene scene = Play(script, "obstaclePrefab:Collider", script + "@10,0,0", "obstacleCount=5", "areaSize=8,6", "minDistance=2",
            "SpawnObstacles", "run=0.02", "SpawnObstacles", "run=0.02");
        GameObject[] obstacles = Named("obstaclePrefab(Clone)");
        Assert.Equal(5, obstacles.Length);
        foreach (GameObject obstacle in obstacles)
        {
            Vector3 p = obstacle.transform.position;
            Assert.InRange(p.x, 6f, 14f);
            Assert.InRange(p.z, -3f, 3f);
            Assert.InRange(obstacle.transform.localScale.x, 1f, 3f);
            Near(Vector3.up, obstacle.transform.up);
            // Every pair of obstacles must keep at least minDistance (2) apart.
            Assert.All(obstacles.Where(o => o != obstacle), o => Assert.True(Vector3.Distance(o.transform.position, p) >= 2f));
        }

        // A 1 by 1 area holds only one obstacle at distance 2, so placement stops short and logs
        // the message that not all obstacles could be placed.
        string log = Log(() => scene.Do("areaSize=1,1", "SpawnObstacles", "run=0.02"));
        Assert.Single(Named("obstaclePrefab(Clone)"));
        Assert.Contains("Не удалось разместить все препятствия", log);
    }

    [Fact]
    public void MovableObjectBecomesDynamicWithMassTwo()
    {
        // Although the setup sets isKinematic true, the script leaves the body dynamic with mass
        // 2.
        Scene scene = Play("Laba7_MovableObject", "+Rigidbody", "Laba7_MovableObject.isKinematic=true");
        Rigidbody body = scene.Body("Laba7_MovableObject");
        Assert.False(body.isKinematic);
        Assert.Equal(2f, body.mass);
    }

    /// <summary>
    /// Two AddLayer calls and one step, shared by the layer, ray and laser tests.
    /// </summary>
    private static readonly string[] Layers =
    {
        "layerPrefab:Laba8_LayerUIElement", "layerScenePrefab:Laba8_LayerVisual,Renderer", "script:", "AddLayer", "AddLayer", "run=0.02"
    };

    /// <summary>
    /// Returns the x centre of every spawned scene block, in Named order.
    /// </summary>
    private static float[] BlockCentres() => Named("layerScenePrefab(Clone)").Select(b => b.transform.position.x).ToArray();

    [Fact]
    public void LayersGetRowsAndTranslucentBlocksPackedAlongX()
    {
        Scene scene = Play("Laba8_LayerManager", Layers);
        // rows is the manager's live list, which is why it is empty after ClearLayers.
        var rows = ((Laba8_LayerManager)scene.Script).GetLayerElements();
        Assert.Equal(new[] { "Среда 1", "Среда 2" }, rows.Select(r => r.nameLayer.text));
        // Blocks one unit thick are packed from x=0, giving centres 0.5 and 1.5.
        Assert.Equal(new[] { 0.5f, 1.5f }, BlockCentres());
        Assert.Equal(0.4f, rows[1].linkedVisual.GetComponent<Renderer>().material.color.a);

        scene.Do("layerElements[1].thicknessInput=2");
        // Thickening the second block to 2 moves its centre to 1 + 2/2 = 2, while the first stays
        // put.
        Assert.Equal(new[] { 0.5f, 2f }, BlockCentres());
        Assert.Equal(2f, rows[1].linkedVisual.transform.localScale.x);

        scene.Do("ClearLayers", "run=0.02");
        Assert.Empty(rows);
        Assert.Empty(Named("layerScenePrefab(Clone)"));
        Assert.Empty(Named("layerPrefab(Clone)"));
    }

    [Fact]
    public void FiredRayGoesOnThroughTheLayersAndBendsBySnellsLaw()
    {
        Scene scene = Play("Laba8_LayerManager", Layers.Append("tilted~0,0,30").Append("FireRay").ToArray());
        var line = scene["rayScript"].GetComponent<Laba8_MultiLayerRefractedRay>().lineRenderer;
        // Without tilt the ray keeps to x: it meets the boundaries at 1 and 2, then runs five
        // units beyond.
        Assert.Equal(new[] { Vector3.zero, new Vector3(1f, 0f, 0f), new Vector3(2f, 0f, 0f), new Vector3(7f, 0f, 0f) }, Points(line));

        scene.Do("rayScript.rayOrigin=tilted", "layerElements[1].refractiveIndexInput=1.2", "FireRay");
        Vector3[] points = Points(line);
        // The 30° tilt has sine 0.5; the first point lies one unit along a direction with sine
        // 1/3, a Snell ratio of 1.5.
        Near(new Vector3(Mathf.Sqrt(8f) / 3f, 1f / 3f, 0f), points[1]);
        // After the layers the last segment is back to sine 0.5, the launch angle.
        Assert.Equal(0.5f, (points[3] - points[2]).normalized.y, 3);
    }

    [Fact]
    public void LaserCrossesEveryPackedBlockAndRunsOn()
    {
        const string shooter = "shooter:Laba8_LaserShooter@-2,0,0~0,60,0";
        // With no layers there is nothing to hit, and the laser draws no points.
        Scene scene = Play("Laba8_LayerManager", "script:", shooter, "run=0.02");
        Assert.Empty(Points(scene["shooter"].GetComponent<Laba8_LaserShooter>().lineRenderer));

        scene = Play("Laba8_LayerManager", Layers.Append(shooter).Append("run=0.02").ToArray());
        Vector3[] beam = Points(scene["shooter"].GetComponent<Laba8_LaserShooter>().lineRenderer);
        // From x=-2 the beam meets the blocks at 0, 1 (twice, at the shared face) and 2.
        Assert.Equal(new[] { -2f, 0f, 1f, 1f, 2f }, beam.Take(5).Select(p => (float)Math.Round(p.x, 3)));
        // Entering at sine 0.5 (60° yaw), the beam bends to 1/3, again a ratio of 1.5.
        Assert.Equal(1f / 3f, (beam[2] - beam[1]).normalized.z, 3);
        // The last segment leaves along the launch direction and is 20 units long.
        Near(new Vector3(Mathf.Sqrt(3f) / 2f, 0f, 0.5f) * 20f, beam[5] - beam[4]);
    }

    [Fact]
    public void LensTracerTurnsAlongXAtTheLensAndOffOnLinzaTogglesIt()
    {
        // lensLayer 256 is the mask bit for layer 8, where the glass sits.
        Scene scene = Play("Laba8_LayerManager", "script:", "cannon:Laba8_LensRayTracer,LineRenderer#Cannon~0,-5,0",
            "glass:Collider#Lens@5,0,0", "glass.layer=8", "cannon.lensLayer=256", "run=0.02");
        Vector3[] beam = Points(scene["cannon"].GetComponent<LineRenderer>());
        Assert.Equal(4.5f, beam[1].x, 3);
        // The beam hits at x=4.5 and then runs 100.01 units on along +x.
        Near(beam[1] + new Vector3(100.01f, 0f, 0f), beam[2]);

        // OffOnLinza disables the tracer and hides the glass; a second call brings them back.
        scene.Do("OffOnLinza");
        Assert.False(scene["cannon"].GetComponent<Laba8_LensRayTracer>().enabled);
        Assert.False(scene["glass"].activeSelf);
        // With the glass on layer 0 the mask misses it, and the first point lies 100 units along
        // the cannon's own 5° direction.
        scene.Do("OffOnLinza", "glass.layer=0", "run=0.02");
        Assert.True(scene["glass"].activeSelf);
        Near(new Vector3(Mathf.Cos(5f * Mathf.Deg2Rad), 0f, Mathf.Sin(5f * Mathf.Deg2Rad)) * 100f,
            Points(scene["cannon"].GetComponent<LineRenderer>())[1]);
    }

    [Fact]
    public void CannonTurnsWhileTheButtonIsHeld()
    {
        // Time before the press and after the release must not add turn; the final yaw is 160° to
        // two places.
        Scene scene = Play("Laba8_CannonController", "mouseX=2", "run=0.1", "press", "run=1", "release", "run=1");
        Assert.Equal(160f, scene["Laba8_CannonController"].transform.eulerAngles.y, 2);
    }

    [Fact]
    public void LaserReflectsOffMirrorsAndLightsTheTarget()
    {
        Scene scene = Play("Laba9_LaserShooter", "mirror:Collider#Mirror@-0.3,0,5~0,45,0",
            "board:Collider,Renderer,LaserTarget#LaserTarget@5,0,4.5", "run=0.02");
        Renderer board = scene["board"].GetComponent<Renderer>();
        Vector3[] beam = Points(scene["lineRenderer"].GetComponent<LineRenderer>());
        Assert.Equal(Color.red, board.material.color);
        // The 45° mirror turns the beam onto +x, and it stops on the board face at x=4.5.
        Near(Vector3.right, (beam[2] - beam[1]).normalized);
        Assert.Equal(4.5f, beam[^1].x, 3);

        // Lifting the board out of the beam switches its colour from red to green, and the beam
        // then runs to x=10.
        scene.Do("board.position=5,3,4.5", "run=0.02");
        Assert.Equal(Color.green, board.material.color);
        Assert.Equal(10f, Points(scene["lineRenderer"].GetComponent<LineRenderer>())[2].x, 3);
    }

    [Fact]
    public void LaserRefractsIntoLensesAndStopsAtOtherColliders()
    {
        Scene scene = Play("Laba9_LaserShooter", "glass:Collider,Lens#Lens@0,0,4~0,30,0", "wall:Collider@0,0,9", "run=0.02");
        Vector3[] beam = Points(scene["lineRenderer"].GetComponent<LineRenderer>());
        Vector3 inward = scene["glass"].transform.forward;
        // This is the sine between the refracted segment and the glass's forward axis.
        float sinT = Mathf.Sqrt(1f - Mathf.Pow(Vector3.Dot((beam[2] - beam[1]).normalized, inward), 2f));
        // Against the 30° incidence (sine 0.5), a sine of 1/3 is a ratio of 1.5.
        Assert.Equal(0.5f / 1.5f, sinT, 3);

        scene = Play("Laba9_LaserShooter", "wall:Collider@0,0,5", "run=0.02");
        // A plain collider ends the beam at its face, leaving only two points.
        Assert.Equal(new[] { Vector3.zero, new Vector3(0f, 0f, 4.5f) }, Points(scene["lineRenderer"].GetComponent<LineRenderer>()));
    }

    [Fact]
    public void LightRayVisitsTheElementsWithinReach()
    {
        Scene scene = Play("LightRaySimulation", "run=0.02");
        // By default the ray visits x = 0, 5, 10 and 15.
        Assert.Equal(new[] { 0f, 5f, 10f, 15f }, Points(scene["lineRenderer"].GetComponent<LineRenderer>()).Select(p => p.x));

        scene = Play("LightRaySimulation", "rayOrigin@3,0,0", "rayLength=4", "run=0.02");
        // Starting at 3 with length 4 reaches only 5, the next element.
        Assert.Equal(new[] { 3f, 5f }, Points(scene["lineRenderer"].GetComponent<LineRenderer>()).Select(p => p.x));
    }

    [Fact]
    public void MirrorReversesYAndLensRefractsOrReflectsTotally()
    {
        Scene scene = Play("Mirror", "+Lens");
        Vector3 direction = new Vector3(1f, -2f, 0f), position = Vector3.zero;
        ((Mirror)scene.Script).Interact(ref direction, ref position);
        // The mirror flips only y: (1,-2,0) becomes (1,2,0).
        Assert.Equal(new Vector3(1f, 2f, 0f), direction);

        Lens lens = scene["Mirror"].GetComponent<Lens>();
        direction = new Vector3(0.6f, 0.8f, 0f);
        lens.ApplyLens(ref direction, ref position, Vector3.down, 1f);
        // x drops from 0.6 to 0.4, a ratio of 1.5, and y is set so that the unit length is kept.
        Near(new Vector3(0.4f, Mathf.Sqrt(0.84f), 0f), direction);

        lens.refractiveIndex = 1f;
        direction = new Vector3(0.8f, 0.6f, 0f);
        // From index 1.5 into 1, sine 0.8 would need 1.2, which is above 1, so the lens reflects
        // totally and y flips.
        lens.ApplyLens(ref direction, ref position, Vector3.down, 1.5f);
        Near(new Vector3(0.8f, -0.6f, 0f), direction);
    }
}
