using System.IO;
using UnityEngine;
using UnityStandIn;
using Xunit;

//the stand-in's state is global, as Unity's is: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

//plays the game as the example does: its scenes, the player's input as typed commands, the stand-in's frames
static class Game
{
    /// <summary>
    /// Replaced by each Menu call, along with the whole game.
    /// </summary>
    static Player player;

    //the main menu after its first frame
    public static void Menu(bool timeTrial = false)
    {
        Scenes.Start(timeTrial);
        // Its output is thrown away.
        player = new Player(TextWriter.Null);
        Do("frames 1");
    }

    public static void Do(params string[] lines)
    {
        foreach (string line in lines) player.Do(line);
    }

    //connected, started from the menu, and the level's first frame run
    public static void Level(bool timeTrial = false)
    {
        Menu(timeTrial);
        // Pitching -11.3 degrees, atan(2/10), puts the gaze on Start_Button. Fire1 and the head
        // are let go afterwards, so later steps start from rest.
        Do("imu 0 0 0 0.02", "head -11.3 0 0", "press Fire1", "frames 1", "release Fire1", "head 0 0 0", "frames 1");
    }

    //the start-up pedalling done, the plane at rest
    public static void Flying(bool timeTrial = false)
    {
        Level(timeTrial);
        // 110 frames of pedalling do the start-up, and 3 idle frames leave the wearable at rest.
        Do("imu 0 9000 0 0.016", "frames 110", "imu 0 0 0 0.016", "frames 3");
    }

    //holds W until the airplane passes z
    public static void FlyTo(float z)
    {
        Do("press W");
        // Capped at 6000 frames, so a plane that never gets there still ends the loop.
        for (int i = 0; i < 600 && Plane.transform.position.z < z; i++) Do("frames 10");
    }

    public static GameObject Plane => GameObject.Find("AIRPLANE");
    public static Rigidbody Body => Plane.GetComponent<Rigidbody>();
    public static string Text(string name) => GameObject.Find(name).GetComponent<TextMesh>().text;
    public static bool Shown(string name) => GameObject.Find(name).GetComponent<Renderer>().enabled;
    public static bool Visible(string name) => GameObject.Find(name).GetComponent<Canvas>().enabled;
    public static AudioSource Audio(string name) => GameObject.Find(name).GetComponent<AudioSource>();
}
