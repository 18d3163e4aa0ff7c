// Stand-in for outside code and a device: Unity's Android player (com.unity3d.player), the Android plugin that
// listens to the wearable IMU (edu.melmeno.hci.listenerplugin), and the wearable itself, which sends gyro samples.
namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static object currentActivity = new object();
    }
}

namespace edu.melmeno.hci.listenerplugin
{
    //starts the service that listens to the wearable
    public class ServiceConstructor
    {
        public ServiceConstructor(object activity)
        {
            ListenToWearableService.data = "0,0,0";
            ListenToWearableService.sampleTime = 0;
            restartServer();
        }

        public string stopServer()
        {
            ListenToWearableService.running = false;
            return "stopped";
        }

        public string restartServer()
        {
            ListenToWearableService.running = true;
            ListenToWearableService.fresh = false;
            return "restarted";
        }
    }

    public static class ListenToWearableService
    {
        internal static bool running, fresh;
        internal static string data = "0,0,0";
        internal static float sampleTime;

        //the latest gyro sample, then 't' when one has come since the service (re)started, else 'f'
        public static string getCurrentData() => data + (fresh ? 't' : 'f');

        public static string getSampleTime() => sampleTime.ToString();

        internal static void Receive(int x, int y, int z, float seconds)
        {
            if (!running) return;
            data = x + "," + y + "," + z;
            sampleTime = seconds;
            fresh = true;
        }
    }

    //the wearable on the pedal: sends one gyro sample, taken the given seconds after its last
    public static class Wearable
    {
        public static void Send(int x, int y, int z, float seconds) => ListenToWearableService.Receive(x, y, z, seconds);
    }
}
