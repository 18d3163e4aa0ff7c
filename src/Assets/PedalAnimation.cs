/*
 * Spins this object about a pivot while the rider pedals. The speed builds while RotationInterface
 * reports PEDAL, runs down toward idleSpeed while IDLE, and is capped at maxSpeed.
 */
using UnityEngine;

public class PedalAnimation : MonoBehaviour {

    public Transform pivot;
    private float pedal_angular_speed;
    public float idleSpeed;
    public float pedalSpeed = 10.0f;
    public float pedalSlowdown = 5.0f;
    public float maxSpeed = 10.0f;

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(RotationInterface.getCurrentState() == RotationInterface.PEDAL)
        {
            // Each second of pedalling adds pi times pedalSpeed, about 31.4 at the default of 10.
            // RotateAround uses the value as degrees per frame, so the visible spin also scales
            // with frame rate.
            pedal_angular_speed += 180.0f * Mathf.Deg2Rad * pedalSpeed * Time.deltaTime;
        }
        else if (RotationInterface.getCurrentState() == RotationInterface.IDLE && pedal_angular_speed > idleSpeed)
        {
            pedal_angular_speed -= 180.0f * Mathf.Deg2Rad * pedalSlowdown * Time.deltaTime;
        }
        else
        {
            // This branch is reached when the state is IDLE with speed at or below idleSpeed, or
            // for any other state, and it snaps the speed to idleSpeed.
            pedal_angular_speed = idleSpeed;
        }

        if (pedal_angular_speed > maxSpeed)
        {
            pedal_angular_speed = maxSpeed;
        }

        transform.RotateAround(pivot.position, Vector3.right, pedal_angular_speed);
    }
}
