/*
 * Plays the level through Game's typed commands and checks what the scene's scripts produce: the
 * smoothed wearable input, the start-up bar, flight, rings and pickups, the finish, the menus and
 * the generated canyon and terrain. Host.Frame advances time by timeScale/60, so 60 frames are one
 * second at normal speed. Every test starts from a fresh Scenes.Start through Level or Flying.
 * Because the host's state is global, the tests only hold when run one at a time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;
using static Game;

public class LevelTests
{
    [Fact]
    public void WearableSamplesAreSmoothedIntoPedalling()
    {
        Level();
        // Two frames after a pedalling sample the state still reads Idle, and the third frame
        // reads Pedalling; the sample does not take effect on the frame it arrives.
        Do("imu 0 9000 0 0.016", "frames 2");
        Assert.Equal("Idle", Text("DebugTX_B"));
        Do("frames 1");
        Assert.Equal("Pedalling", Text("DebugTX_B"));
        Assert.True(GameObject.Find("IMU").transform.rotation.y > 0);
        Do("imu 0 0 0 0.016", "frames 1");
        Assert.Equal("Idle", Text("DebugTX_B"));
    }

    [Fact]
    public void StartUpPedallingFillsTheBarAndFallsBackWhenIdle()
    {
        Level();
        Do("imu 0 9000 0 0.016", "frames 50");
        // After 50 frames of pedalling the bar reads 48, which lights status_20 and status_40 but
        // not status_60.
        Assert.Equal("48", Text("DebugTX_A"));
        Assert.True(Shown("status_20") && Shown("status_40"));
        Assert.False(Shown("status_60"));

        // The bar holds at 48 through 69 idle frames, then falls to 39 within the next 9.
        Do("imu 0 0 0 0.016", "frames 69");
        Assert.Equal("48", Text("DebugTX_A"));
        Do("frames 9");
        Assert.Equal("39", Text("DebugTX_A"));
        Assert.False(Shown("status_40"));

        Do("imu 0 9000 0 0.016", "frames 65");
        Assert.Equal("100", Text("DebugTX_A"));
        Assert.True(Shown("status_100"));
        // Once the bar is full, 181 idle frames leave status_100 still present, and it is gone
        // after two more.
        Do("frames 1", "imu 0 0 0 0.016", "frames 179");
        Assert.NotNull(GameObject.Find("status_100"));
        Do("frames 2");
        Assert.Null(GameObject.Find("status_100"));
        Do("press W", "frames 10");
        Assert.True(Plane.transform.position.z > 0);
    }

    [Fact]
    public void NoFlightBeforeTheStartUpPedalling()
    {
        Level();
        Do("press W", "imu 0 9000 0 0.016", "frames 100");
        // With the bar not yet full, neither W nor pedalling moves the body at all.
        Assert.Equal(Vector3.zero, Body.velocity);
    }

    [Fact]
    public void PedallingPushesHeadSteersAndLifts()
    {
        Flying();
        Do("press W", "frames 60");
        Assert.True(Body.velocity.z > 50);
        Do("release W", "frames 30");
        float coasting = Body.velocity.z;
        Do("frames 30");
        Assert.True(Body.velocity.z < coasting);

        // Roll -30 pushes the plane toward +x, and roll +30 pushes it toward -x; pitch -60 reads
        // "up" and pitch 60 reads "down".
        Do("imu 0 9000 0 0.016", "head 0 0 -30", "frames 30");
        Assert.True(Body.velocity.x > 0);
        Do("head 0 0 30", "frames 60");
        Assert.True(Body.velocity.x < 0);
        Do("head -60 0 0", "frames 1");
        Assert.Equal("up", Text("DebugTX_B"));
        Do("head 60 0 0", "frames 1");
        Assert.Equal("down", Text("DebugTX_B"));
        // With the head level, Q alone still yields "down".
        Do("head 0 0 0", "press Q", "frames 1");
        Assert.Equal("down", Text("DebugTX_B"));
    }

    [Fact]
    public void SpeedStaysUnder140AndLiftEndsAt205()
    {
        Flying();
        Do("press W", "frames 600");
        // After 10 seconds of W, speed settles between 135 and 142.
        Assert.InRange(Body.velocity.magnitude, 135, 142);

        Flying();
        Do("press E", "frames 600");
        // Holding E for 10 seconds climbs past y 205 while still rising at 75 to 80 per second.
        Assert.True(Plane.transform.position.y > 205);
        Assert.InRange(Body.velocity.y, 75, 80);
    }

    [Fact]
    public void PropellerAndPedalSpinUpThenIdle()
    {
        Level();
        Transform propeller = GameObject.Find("Propeller").transform, pedal = GameObject.Find("Pedal").transform;
        Do("imu 0 9000 0 0.016", "frames 30");
        Quaternion turned = propeller.rotation;
        Vector3 moved = pedal.position;
        Do("frames 1");
        Assert.NotEqual(turned, propeller.rotation);
        Assert.NotEqual(moved, pedal.position);

        // After 10 idle seconds, neither the propeller nor the pedal moves between frames.
        Do("imu 0 0 0 0.016", "frames 600");
        turned = propeller.rotation;
        moved = pedal.position;
        Do("frames 1");
        Assert.Equal(turned, propeller.rotation);
        Assert.Equal(moved, pedal.position);
    }

    /// <summary>
    /// Worth takes the nth Point-tagged object in the order FindGameObjectsWithTag returns it.
    /// </summary>
    static float Worth(int n) => GameObject.FindGameObjectsWithTag("Point")[n].GetComponent<RingData>().getRingScore();

    [Fact]
    public void RingsAreWorthTheirTurnOfThePath()
    {
        Level();
        Vector3 last = GameObject.Find("RingSpawner").transform.position;
        foreach (GameObject ring in GameObject.FindGameObjectsWithTag("Point"))
        {
            Vector3 at = ring.transform.position;
            // Each ring is worth (1 - |cos|) * 100 of the turn from the previous ring, starting
            // from the spawner: a ring straight ahead is worth 0, and one at a right angle is
            // worth 100.
            Assert.Equal((1 - Mathf.Abs(Vector3.Dot((last - at).normalized, Vector3.forward))) * 100, ring.GetComponent<RingData>().getRingScore(), 3);
            last = at;
        }
        Assert.Equal(new[] { 1000f, 2000, 3000, 4000, 5000 }, GameObject.FindGameObjectsWithTag("Point").Select(r => r.transform.position.z));

        //a spawner further on spaces its rings the same
        GameObject further = new GameObject("FurtherSpawner");
        further.transform.position = new Vector3(0, 50, 500);
        RingSpawner spawner = further.AddComponent<RingSpawner>();
        spawner.prefab = GameObject.Find("RingSpawner").GetComponent<RingSpawner>().prefab;
        spawner.amountOfRings = 2;
        spawner.ringRingDistance = 1000;
        Do("frames 1");
        // A spawner at z 500 puts its two rings at 1500 and 2500, so spacing counts from the
        // spawner's own z; Skip(5) passes the scene's five rings.
        Assert.Equal(new[] { 1500f, 2500 }, GameObject.FindGameObjectsWithTag("Point").Skip(5).Select(r => r.transform.position.z));
    }

    [Fact]
    public void RingAddsItsWorthToScore()
    {
        Flying();
        float worth = Worth(0);
        FlyTo(1010);
        // The score shows worth * 1000 truncated and padded to six digits; a worth of 12.3456
        // shows as "012345".
        Assert.Equal(((int)(worth * 1000)).ToString("000000"), Text("Score"));
        Assert.Contains("ring", Audio("AIRPLANE").played.Select(c => c.name));
    }

    [Fact]
    public void MultiplierDoublesRingsFor5s()
    {
        Flying();
        float[] worth = { Worth(0), Worth(1), Worth(2) };
        FlyTo(1510);
        Assert.Equal("Multiplier 2X", Text("RestartTag"));
        Assert.Equal(Color.blue, GameObject.Find("RestartTag").GetComponent<TextMesh>().color);
        int score = int.Parse(Text("Score"));
        FlyTo(2010);
        // Inside the multiplier window the second ring counts double, worth * 2000.
        Assert.Equal((int)(score + worth[1] * 2000), int.Parse(Text("Score")));
        FlyTo(2700);
        Assert.Equal("", Text("RestartTag"));
        score = int.Parse(Text("Score"));
        // By z 2700 the label is cleared, and the third ring counts singly again.
        FlyTo(3010);
        Assert.Equal((int)(score + worth[2] * 1000), int.Parse(Text("Score")));
    }

    [Fact]
    public void SpeedBoostCarriesThePlaneFor5s()
    {
        Flying();
        FlyTo(5510);
        Assert.Equal("Speed Boost", Text("RestartTag"));
        Assert.Equal(Color.green, GameObject.Find("RestartTag").GetComponent<TextMesh>().color);
        float z = Plane.transform.position.z, speed = Body.velocity.z;
        Do("frames 60");
        // In one second under the boost the plane covers more than its previous speed plus 45.
        Assert.True(Plane.transform.position.z - z > speed + 45);
        // Another 240 frames makes 300 in all, five seconds, and the label is cleared.
        Do("frames 240");
        Assert.Equal("", Text("RestartTag"));
    }

    [Fact]
    public void FinishFadesShowsTheScoreAndReturnsToTheMenu()
    {
        Flying();
        FlyTo(6000);
        string score = Text("Score");
        Assert.Equal("Good Flight\nYour score:\n" + score, Text("end_screen"));
        Assert.True(Shown("end_screen"));
        // 180 frames after the finish the plane has stopped, moving less than 1 over the next
        // second, while the grey overlay has faded in.
        Do("release W", "frames 180");
        Vector3 stopped = Plane.transform.position;
        Do("frames 60");
        Assert.True((Plane.transform.position - stopped).magnitude < 1);
        Assert.True(GameObject.Find("fade_to_grey").GetComponent<Renderer>().material.color.a > 0);
        // After 340 more frames the level remains, and within 20 after that the main menu is
        // loaded.
        Do("frames 340");
        Assert.Equal("level_prototype", Host.scene);
        Do("frames 20");
        Assert.Equal("main_menu", Host.scene);
    }

    [Fact]
    public void FallingHitsTheCanyonThenTheRestart()
    {
        Flying();
        GameObject plane = Plane;
        // Diving with Q for 150 frames reaches the canyon, and within 150 more the restart trigger
        // rebuilds the level with a new airplane back at y 50.
        Do("press Q", "frames 150");
        Assert.Contains("impact", Audio("AIRPLANE").played.Select(c => c.name));
        Do("frames 150");
        Assert.NotSame(plane, Plane);
        Assert.Equal(50, Plane.transform.position.y);
    }

    [Fact]
    public void LookingAtQButtonShowsPointerAndFire1Quits()
    {
        Level();
        Assert.False(Shown("Pointer"));
        // A yaw of 45 aims the head at QButton, 10 right and 10 ahead.
        Do("head 0 45 0", "frames 1");
        Assert.True(Shown("Pointer"));
        Do("press Fire1", "frames 1");
        Assert.Equal("main_menu", Host.scene);
    }

    [Fact]
    public void CountdownThenLetsGo()
    {
        Level();
        string Count() => GameObject.Find("CountText").GetComponent<Text>().text;
        Assert.Equal("3", Count());
        Do("frames 78");
        Assert.Equal("2", Count());
        Do("frames 78");
        Assert.Equal("1", Count());
        Do("frames 78");
        Assert.Equal("LET'S GOOO !!", Count());
        Assert.True(Visible("Countdown"));
        Do("frames 78");
        // Each step takes 78 frames; the canvas hides only after the step past "LET'S GOOO !!",
        // and timeScale ends at 1.
        Assert.False(Visible("Countdown"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void StopWatchShowsTheTimeFlown()
    {
        Level();
        Do("frames 3690");
        // The pattern fixes the first six digits and leaves the last two free.
        Assert.Matches("^01:01:49[0-9]{2}$", Text("StopWatch"));
    }

    [Fact]
    public void PauseMenuShowsAndResumes()
    {
        Level();
        Assert.False(Visible("PauseMenu"));
        // Classes starts disabled, so a click on it would run nothing.
        Assert.False(GameObject.Find("Classes").GetComponent<Button>().enabled);
        Do("click Pause");
        Assert.True(Visible("PauseMenu"));
        Assert.True(Cursor.visible);
        Do("click Resume", "frames 1");
        // Resume destroys the pause menu by the next frame and hides and locks the cursor.
        Assert.Null(GameObject.Find("PauseMenu"));
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void PauseMenuLeavesForTheMainMenuOrQuits()
    {
        Level();
        Do("click Main Menu", "frames 1");
        Assert.Equal("main_menu", Host.scene);
        Level();
        Do("click Exit");
        Assert.True(Host.quit);
    }

    [Fact]
    public void DifficultySetsGravityAndHides()
    {
        Level();
        Do("click Easy");
        // Easy sets gravity to 3 downward and Medium to 4, and the difficulty canvas hides after a
        // choice.
        Assert.Equal(Vector3.down * 3, PlaneController.gravity);
        Assert.False(Visible("Difficulties"));
        Do("click Medium");
        Assert.Equal(Vector3.down * 4, PlaneController.gravity);
    }

    [Fact]
    public void CanyonBlocksComeEveryPeriodAndFollowTheTurns()
    {
        Level();
        GameObject[] Blocks() => Host.Live().Where(g => g.name.StartsWith("canyon_") && !g.name.StartsWith("canyon_block") && g.name.EndsWith("(Clone)")).ToArray();
        // 4740 frames is 79 seconds; by then 41 or 42 block clones exist at distinct positions,
        // and none are added in the next 10 seconds.
        Do("frames 4740");
        GameObject[] blocks = Blocks();
        Assert.InRange(blocks.Length, 41, 42);
        Assert.Equal(blocks.Length, blocks.Select(b => b.transform.position).Distinct().Count());
        Do("frames 600");
        Assert.Equal(blocks.Length, Blocks().Length);

        string turn = null;
        // The first clone is skipped; the rest are checked in order.
        foreach (string name in blocks.Skip(1).Select(b => b.name.Replace("(Clone)", "")))
        {
            // After a left or right turn, every block until the matching forward block is either
            // another turn or canyon_turn_forward_ of that side.
            if (turn != null) Assert.True(name.EndsWith("_turn") || name == "canyon_turn_forward_" + turn, name + " after a turn " + turn);
            // Substring(12) drops "canyon_turn_", so "canyon_turn_left" yields "left".
            if (name == "canyon_turn_left" || name == "canyon_turn_right") turn = name.Substring(12);
            else if (name.StartsWith("canyon_turn_forward_")) turn = null;
        }
    }

    [Fact]
    public void CanyonPairsFollowASinePathWithStartRings()
    {
        Level();
        GenerateCanyon canyon = GameObject.Find("GenerateCanyon").GetComponent<GenerateCanyon>();
        // Skip(2) passes the scene's own canyon_block_1 and canyon_block_2.
        GameObject[] blocks = GameObject.FindGameObjectsWithTag("canyon").Skip(2).ToArray();
        Assert.Equal(60, blocks.Length);
        Assert.Equal(30, canyon.root_rings_ref.Count);
        for (int i = 0; i < 30; i++)
        {
            Vector3 a = blocks[2 * i].transform.position, b = blocks[2 * i + 1].transform.position;
            // i * 1000 is in radians; for i = 0 the sine is 0, so the first pair sits at x 0 and x
            // -2000.
            float sin = Mathf.Abs(Mathf.Sin(i * 1000f));
            Assert.Equal(new[] { i * 700f, -30 }, new[] { a.z, a.y });
            Assert.Equal(i * 700f, b.z);
            Assert.InRange(Mathf.Abs(a.x), 500 * sin - 0.01f, 750 * sin + 0.01f);
            Assert.InRange(Mathf.Abs(b.x + 2000), 450 * sin - 0.01f, 750 * sin + 0.01f);
            // Each start ring sits 1000 left of the pair's first block, at height 20.
            Assert.Equal(new Vector3(a.x - 1000, 20, a.z), canyon.root_rings_ref[i].transform.position);
        }
    }

    [Fact]
    public void TerrainHeightsComeFromNoiseBetweenTheHills()
    {
        Level();
        TerrainData data = GameObject.Find("Terrain").GetComponent<Terrain>().terrainData;
        // The size equals the terrainX, terrainY and terrainZ set in the scene.
        Assert.Equal(new Vector3(2000, 100, 10000), data.size);
        float[] heights = data.heights.Cast<float>().ToArray();
        Assert.InRange(heights.Min(), 2 / 16.5f, 2 / 16.5f + 0.01f);
        Assert.InRange(heights.Max(), 2 / 16.5f + 0.05f, 2 / 16.5f + 8 / 33f);
        // More than 500 distinct values out of the 33 by 33 = 1089 heights.
        Assert.True(heights.Distinct().Count() > 500);
    }

    [Fact]
    public void RotorPlaysWhilePedallingAndStopsAfterIdle()
    {
        Level();
        AudioSource audio = Audio("AIRPLANE");
        // A negative gyro y also counts as pedalling and starts the rotor.
        Do("imu 0 -9000 0 0.016", "frames 30");
        Assert.True(audio.isPlaying);
        Assert.Equal("rotor", audio.played.Last().name);
        // The rotor keeps playing through 290 idle frames and has stopped 20 frames later.
        Do("imu 0 0 0 0.016", "frames 290");
        Assert.True(audio.isPlaying);
        Do("frames 20");
        Assert.False(audio.isPlaying);
    }

    [Fact]
    public void CrashedTakesAHundredAPiece()
    {
        Level();
        Plane.GetComponent<Score>().Crashed(3);
        // Three crashes cost 100 each, shown as "-000300" with six digits after the sign.
        Assert.Equal("-000300", Text("Score"));
    }
}
