/*
 * Shows start-up progress as five bar segments. They light as PlaneController's static pedal count
 * passes 20, 40, 60 and 80, and when it reaches exactly 100. Once the bar is full, it stops
 * updating and removes its own object after three seconds.
 */
using UnityEngine;

public class StatusBar : MonoBehaviour
{
    Renderer r_status_20, r_status_40, r_status_60, r_status_80, r_status_100;

    bool bar_complete;

	// Use this for initialization
	void Start ()
    {
        r_status_20 = GameObject.Find("status_20").GetComponent<Renderer>();
        r_status_40 = GameObject.Find("status_40").GetComponent<Renderer>();
        r_status_60 = GameObject.Find("status_60").GetComponent<Renderer>();
        r_status_80 = GameObject.Find("status_80").GetComponent<Renderer>();
        r_status_100 = GameObject.Find("status_100").GetComponent<Renderer>();

        r_status_20.enabled = false;
        r_status_40.enabled = false;
        r_status_60.enabled = false;
        r_status_80.enabled = false;
        r_status_100.enabled = false;

        bar_complete = false;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (bar_complete)
        {
            // Once the bar is complete, Invoke is queued again on every frame, and the first
            // queued call destroys the object about 3 s after completion.
            Invoke("del_bar", 3.0f);

            return;
        }

        int ped_count = PlaneController.get_pedal_count();

        // Each segment follows the count both ways, so segments go dark again if the count drops.
        // A count of 45, for example, lights only the 20 and 40 segments.
        if(ped_count > 20)
        {
            r_status_20.enabled = true;
        }
        else
        {
            r_status_20.enabled = false;
        }

        if (ped_count > 40)
        {
            r_status_40.enabled = true;
        }
        else
        {
            r_status_40.enabled = false;
        }

        if (ped_count > 60)
        {
            r_status_60.enabled = true;
        }
        else
        {
            r_status_60.enabled = false;
        }

        if (ped_count > 80)
        {
            r_status_80.enabled = true;
        }
        else
        {
            r_status_80.enabled = false;
        }

        // The last segment needs exactly 100. The counter moves by one per frame, so it passes
        // through 100 on its way to the 101 that starts flight.
        if (ped_count == 100)
        {
            r_status_100.enabled = true;
            bar_complete = true;
        }
        else
        {
            r_status_100.enabled = false;
        }
    }

    void del_bar()
    {
        Destroy(this.gameObject);
    }
}
