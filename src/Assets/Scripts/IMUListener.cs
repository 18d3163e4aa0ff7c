/*
 * Turns gyroscope readings from the Android listener into an orientation. Start takes the listener
 * class that ConnectToIMU stored on AppData, so that class must already be set. Each Update polls
 * a reading and skips it unless it ends in 't'. It scales three comma-separated integers into a
 * vector, smooths the last three vectors and integrates the result into a static rotation. Other
 * scripts read that rotation through getCurrentRotation and getAngularSpeed.
 */
using System;
using UnityEngine;
using System.Collections.Generic;


public class IMUListener : MonoBehaviour {

    private AndroidJavaClass imuReader;
    List<Vector3> rotDataHist;
    TextMesh txt;
    private static float angularSpeed;

    private static Quaternion current_rotation;

    // Use this for initialization
    void Start()
    {
        current_rotation = Quaternion.identity;
        angularSpeed = 0f;
        rotDataHist = new List<Vector3>();
        txt = GameObject.Find("DebugTX").GetComponent<TextMesh>();
        imuReader = GameObject.Find("IMP_Persistant").GetComponent<AppData>().imuReader;

    }
    void Update()
    {

        txt.text = "Update Reached";

        string currentData = imuReader.CallStatic<string>("getCurrentData");
        txt.text = currentData;

        //missing data check, as in ConnectToIMU: wait for good data
        if (currentData[currentData.Length - 1] != 't')
        {
            return;
        }

        string sampleTimeStr = imuReader.CallStatic<string>("getSampleTime");

        // The reported sample time is added to the frame time, and the sum is the dT used to
        // integrate this step.
        float sampleTime = Time.deltaTime + float.Parse(sampleTimeStr);

        currentData = currentData.Remove(currentData.Length - 1);
        int[] dValues = Array.ConvertAll(currentData.Split(','), int.Parse);


        float scale = 0.0001f;
        txt.text = currentData;

        rotDataHist.Add(new Vector3(dValues[0] * scale, dValues[1] * scale, dValues[2] * scale));

        // A sliding window of three: the first two good readings only fill it, then the oldest is
        // dropped after each smoothing.
        if (rotDataHist.Count == 3)
        {

            Vector3 sRotation = wigglySmooth(rotDataHist); //smooth the data read

            rotDataHist.RemoveAt(0);
            
            angularSpeed = sRotation.magnitude;
            txt.text = sRotation.magnitude + " ";
            current_rotation *= determineRotation(sRotation, sampleTime);
        }
    

    }

    public static Quaternion getCurrentRotation()
    {
        return current_rotation;
    }

    public static float getAngularSpeed()
    {
        return angularSpeed;
    }

    //weighted average of the 3 data points in the list
    Vector3 wigglySmooth(List<Vector3> data)
    {
        if (data.Count < 3)
        {
            return Vector3.zero;
        }

        Vector3 smoothedVec = Vector3.zero;
        // 1-2-1 weights; example: x values 1, 2, 3 give (1 + 4 + 3) / 4 = 2.
        smoothedVec.x = (data[0].x + 2 * data[1].x + data[2].x) / 4;
        smoothedVec.y = (data[0].y + 2 * data[1].y + data[2].y) / 4;
        smoothedVec.z = (data[0].z + 2 * data[1].z + data[2].z) / 4;

        return smoothedVec;
    }

    // turns the current angular velocity into a rotation change over dT
    Quaternion determineRotation(Vector3 sRotation, float dT)
    {
        float magnitude = sRotation.magnitude;
        if (magnitude > float.Epsilon)
        {
            sRotation = sRotation.normalized;
        }

        // Axis-angle to quaternion using half the angle turned in dT; example: magnitude 1 and dT
        // 0.1 give theta 0.05 and about (0.05 times axis, 0.9988). Near-zero vectors stay
        // unnormalized, but sin(theta) is then tiny, so the change is close to identity.
        float theta = magnitude * dT / 2;

        float phi = Mathf.Sin(theta);
        float psi = Mathf.Cos(theta);

        Quaternion rotationChange = Quaternion.identity;

        rotationChange.x = phi * sRotation.x;
        rotationChange.y = phi * sRotation.y;
        rotationChange.z = phi * sRotation.z;
        rotationChange.w = psi;

        return rotationChange;
    }
}
