using UnityEngine;

public class IncreaseSpeed : MonoBehaviour
{

    private bool speedBoost;         //for enabling the speed 
    private float time;
    private GameObject plane;
    private TextMesh speedTag;
    public float speed;

    // Use this for initialization
    void Start()
    {
        plane = GameObject.FindGameObjectWithTag("Player");
        speedTag = GameObject.Find("RestartTag").GetComponent<TextMesh>();
        //start at zero so its not on
        speedBoost = false;

    }

    /// <summary>
    /// Re-entering while the boost is active does not reset the timer.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            speedBoost = true;
            speedTag.color = Color.green;
            speedTag.text = "Speed Boost";
        }
    }

    public bool IsSpeedBoost()
    {
        return speedBoost;
    }

    //at on sec move the plane and the countdown for 5 seconds
    void Update()
    {
        if (speedBoost)
        {
            time = time + Time.deltaTime;
            // Moves the plane directly along world +z at speed units per second, on top of any
            // physics motion.
            plane.transform.position = plane.transform.position + new Vector3(0, 0, speed) * Time.deltaTime;
            // The boost lasts 5 seconds of scaled time, then the tag is cleared.
            if (time >= 5)
            {
                speedBoost = false;
                speedTag.text = "";
                time = 0;
            }
        }
    }
}
