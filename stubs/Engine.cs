// Stand-in for Unity's engine services the scripts call: time, input, cursor, quitting, logging, scene loading,
// the VR render scale and the UI's Text and Button. What the host side sets or reads is in UnityStandIn.Host.
using System;
using System.Collections.Generic;
using UnityStandIn;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Host.Frame sets this to timeScale/60, a fixed 60-frames-per-second step, where Unity
        /// measures each frame's real duration.
        /// </summary>
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode { W, E, Q }

    public static class Input
    {
        /// <summary>
        /// Always 0 in this stub; Unity reports the current touches.
        /// </summary>
        public static int touchCount => 0;

        public static bool GetKey(KeyCode key) => Host.held.Contains(key.ToString());
        public static bool GetButton(string buttonName) => Host.held.Contains(buttonName);
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class Application
    {
        public static void Quit() => Host.quit = true;
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard error, not to Unity's console.
        /// </summary>
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    namespace SceneManagement
    {
        public static class SceneManager
        {
            public static void LoadScene(string sceneName) => Host.sceneToLoad = sceneName;
        }
    }

    namespace VR
    {
        public static class VRSettings
        {
            public static float renderScale = 1;
        }
    }

    namespace UI
    {
        public class Text : Behaviour
        {
            public string text = "";
        }

        public class Button : Behaviour
        {
            public ButtonClickedEvent onClick = new ButtonClickedEvent();

            public class ButtonClickedEvent
            {
                internal List<Action> listeners = new List<Action>();

                public void AddListener(Action call) => listeners.Add(call);
            }
        }
    }
}
