using UnityEngine;

public class StopWatch : MonoBehaviour
{

    public float time;
    TextMesh stopwatch;
    int min, sec, milsec;
    string displayStopWatch;

    // Use this for initialization
    void Start()
    {
        stopwatch = GameObject.Find("StopWatch").GetComponent<TextMesh>();
    }

    // Update is called once per frame
    void Update()
    {

        min = Mathf.FloorToInt(time / 60);
        sec = Mathf.FloorToInt(time - (min * 60));
        // Fraction of a second scaled to four digits, e.g. time 75.25 gives 01:15:2500.
        milsec = Mathf.FloorToInt((time - (min * 60) - sec) * 10000);

        displayStopWatch = string.Format("{0:00}:{1:00}:{2:0000}", min, sec, milsec);

        // Time advances after formatting, so the text shows the previous frame's value.
        time += Time.deltaTime;//update the stopwatch time
        stopwatch.text = displayStopWatch;//update the text text in GUI
    }
}
