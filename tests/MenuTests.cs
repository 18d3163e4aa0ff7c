/*
 * Drives the menu scene with scripted frames, head poses and Fire1 presses through the shared Game
 * helpers, then checks scene objects and host state. Each test builds the menu with Menu() and
 * feeds steps to Do, checking a press or sample only after a frames step has let it take effect.
 * One test each covers connection status, the settings slide, difficulty materials, the level
 * switch and button sounds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.VR;
using UnityStandIn;
using Xunit;
using static Game;

public class MenuTests
{
    [Fact]
    public void WaitingForTheWearable()
    {
        Menu();
        Assert.Equal("BAD DATA", Text("DXT"));
        // While no good sample has arrived, the status text is dimmed to a red channel of 0.4;
        // once connected it returns to 1.
        Assert.Equal(0.4f, GameObject.Find("sta_text").GetComponent<TextMesh>().color.r);
        Assert.True(Shown("bluetooth_warning"));
        Assert.False(Shown("sta_des_text"));
        bool[] Dots() => new[] { Shown("dot_1"), Shown("dot_2"), Shown("dot_3") };
        Assert.Equal(new[] { false, false, false }, Dots());
        // The dots run on a cycle: the first shows after 69 frames and one more every 60 frames,
        // and at 69 + 180 = 249 frames all three clear again.
        Do("frames 69");
        Assert.Equal(new[] { true, false, false }, Dots());
        Do("frames 60");
        Assert.Equal(new[] { true, true, false }, Dots());
        Do("frames 60");
        Assert.Equal(new[] { true, true, true }, Dots());
        Do("frames 60");
        Assert.Equal(new[] { false, false, false }, Dots());

        // A head pose of -11.3 on the first axis, with Fire1 held for one frame, switches the host
        // scene to main_menu.
        Do("head -11.3 0 0", "press Fire1", "frames 1");
        Assert.Equal("main_menu", Host.scene);
    }

    [Fact]
    public void FirstGoodSampleConnects()
    {
        Menu();
        // One IMU sample after the 69-frame start sets the status to GOOD DATA on the next frame
        // and hides the warning and the dots.
        Do("frames 69", "imu 0 0 0 0.02", "frames 1");
        Assert.Equal("GOOD DATA", Text("DXT"));
        Assert.Equal(1f, GameObject.Find("sta_text").GetComponent<TextMesh>().color.r);
        Assert.True(Shown("sta_des_text"));
        Assert.False(Shown("bluetooth_warning") || Shown("dot_1"));
    }

    [Fact]
    public void NoGoodDataFor20sRestartsTheServiceAfter2s()
    {
        Menu();
        // 1195 frames is just under the 1200 frames of the 20 s in the test name, so the status
        // still reads BAD DATA.
        Do("frames 1195");
        Assert.Equal("BAD DATA", Text("DXT"));
        // Past the 1200-frame mark a good sample no longer connects. 120 frames later the text
        // reads stop done, and 10 more frames bring back BAD DATA, after which a sample connects
        // again.
        Do("frames 10", "imu 0 0 0 0.02", "frames 110");
        Assert.Equal("stop done", Text("DXT"));
        Do("frames 10");
        Assert.Equal("BAD DATA", Text("DXT"));
        Do("imu 0 0 0 0.02", "frames 1");
        Assert.Equal("GOOD DATA", Text("DXT"));
    }

    [Fact]
    public void SettingsSlideInBackReturnsQuitQuits()
    {
        Menu();
        // A full press and release, followed by 300 frames, lets the settings panel slide to
        // within 1 unit of (0, 0, 10).
        Do("press Fire1", "frames 1", "release Fire1", "frames 300");
        Assert.True((GameObject.Find("Menu_Settings").transform.position - new Vector3(0, 0, 10)).magnitude < 1);
        Assert.False(Shown("Start_Button"));
        Assert.True(Shown("Back_Button"));

        Do("head 11.3 0 0", "press Fire1", "frames 1", "release Fire1", "frames 300");
        Assert.True(Shown("Start_Button"));
        Assert.False(Shown("Back_Button"));
        Assert.False(Host.quit);

        // With the head still at 11.3, the next press after returning sets Host.quit.
        Do("press Fire1", "frames 1");
        Assert.True(Host.quit);
    }

    [Fact]
    public void DifficultyTakesTheSelectedMaterial()
    {
        Menu();
        Material Looks(string name) => GameObject.Find(name).GetComponent<MeshRenderer>().material;
        MainMenuInterface mmi = GameObject.Find("Gaze").GetComponent<MainMenuInterface>();
        Assert.Same(mmi.selectedMaterial, Looks("Difficulty_Easy"));
        // A first press on Hard only leaves it in its own material. It becomes selected only after
        // a release, 300 frames and a fresh press.
        Do("head 0 21.8 0", "press Fire1", "frames 1");
        Assert.Same(mmi.hardMaterial, Looks("Difficulty_Hard"));

        Do("head 0 0 0", "frames 1", "release Fire1", "frames 300", "head 0 21.8 0", "press Fire1", "frames 1");
        Assert.Same(mmi.selectedMaterial, Looks("Difficulty_Hard"));
        Assert.Same(mmi.easyMaterial, Looks("Difficulty_Easy"));
        Assert.Same(mmi.medMaterial, Looks("Difficulty_Medium"));
        // Hard sets difficulty to 1.25 and Medium, at head pose zero, sets it to 1; the unselected
        // buttons fall back to their own materials.
        Assert.Equal(1.25f, GameObject.Find("IMP_Persistant").GetComponent<AppData>().difficulty);

        Do("release Fire1", "head 0 0 0", "press Fire1", "frames 1");
        Assert.Same(mmi.selectedMaterial, Looks("Difficulty_Medium"));
        Assert.Equal(1f, GameObject.Find("IMP_Persistant").GetComponent<AppData>().difficulty);
    }

    [Fact]
    public void StartLoadsTheLevelKeepingTheReader()
    {
        Menu();
        // Render scale is 2 in the menu and 1.5 once the level loads, while the IMU reader
        // survives on IMP_Persistant.
        Assert.Equal(2f, VRSettings.renderScale);
        Level();
        Assert.Equal("level_prototype", Host.scene);
        Assert.NotNull(GameObject.Find("IMP_Persistant").GetComponent<AppData>().imuReader);
        Assert.Equal(1.5f, VRSettings.renderScale);
    }

    [Fact]
    public void EveryMenuButtonPlaysSelect()
    {
        Menu();
        foreach (string button in new[] { "Start_Button", "Settings_Button", "Quit_Button", "Back_Button" }) Do("click " + button);
        // Four clicks must give four Select clips, in the order they played.
        Assert.Equal(new[] { "Select", "Select", "Select", "Select" }, Audio("Menu").played.Select(c => c.name));
    }
}
