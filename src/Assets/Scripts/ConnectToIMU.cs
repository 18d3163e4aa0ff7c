/*
 * Starts the Android listener service and watches its data. Start builds the Java
 * ServiceConstructor from the current activity and stores the listener class on the persistent
 * AppData object, where IMUListener reads it. Update polls getCurrentData each frame and shows the
 * state in the DXT text. If no good reading arrives within timeOut seconds, it stops the server,
 * skips updates while doReset is set and restarts the server two seconds later.
 */
using UnityEngine;

public class ConnectToIMU : MonoBehaviour
{
    
    private AndroidJavaClass imu;
    private AndroidJavaClass cls_UnityPlayer;
    private AndroidJavaObject obj_Activity;
    private AndroidJavaObject constructor;
    private float timeElapsed = 0;
    public bool waiting = true;
    public bool goodData = false;
    private float timeOut = 20f;
    public bool doReset = false;

    void Start() 
    {
        AndroidJNI.AttachCurrentThread();
        cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        constructor = new AndroidJavaObject("edu.melmeno.hci.listenerplugin.ServiceConstructor", new object[] { obj_Activity });
        // Stored on the AppData object, which DontDestroyOnLoad keeps across scene loads.
        GameObject.Find("IMP_Persistant").GetComponent<AppData>().imuReader = new AndroidJavaClass("edu.melmeno.hci.listenerplugin.ListenToWearableService");
        imu = GameObject.Find("IMP_Persistant").GetComponent<AppData>().imuReader;


    }
    void Update() 
    {
        //timeout case where you need to stop service and the restart it after 2 second delay
        if (doReset)
        {
            return;
        }
        timeElapsed += Time.deltaTime;
        
        string input = imu.CallStatic<string>("getCurrentData");
        GameObject.Find("DXT").GetComponent<TextMesh>().text = "" + input;

        //missing data check
        if (input[input.Length - 1] == 't')
        {
            // A reading ending in 't' counts as good; goodData is never cleared, so after the
            // first good reading the timeout below cannot fire again.
            goodData = true;
            GameObject.Find("DXT").GetComponent<TextMesh>().text = "GOOD DATA";
            waiting = false;
        }
        else
        {
            GameObject.Find("DXT").GetComponent<TextMesh>().text = "BAD DATA"; 
        }

        //misssing data case where you need to stop service and the restart it after 2 second delay
        if (!goodData && timeElapsed > timeOut && !doReset)
        {
            GameObject.Find("DXT").GetComponent<TextMesh>().text = "BAD DATA";
            constructor.Call<string>("stopServer");
            // Invoke finds resetIMUListener by its name string, so renaming that method stops the
            // restart without a compile error.
            Invoke("resetIMUListener", 2f);
            GameObject.Find("DXT").GetComponent<TextMesh>().text = "stop done";
            doReset = true;


        }
    }

    private void resetIMUListener()
    {
        GameObject.Find("DXT").GetComponent<TextMesh>().text = "reset called";
        constructor.Call<string>("restartServer");
        GameObject.Find("DXT").GetComponent<TextMesh>().text = "restart called";
        doReset = false;
        timeElapsed = 0;

    }

}
