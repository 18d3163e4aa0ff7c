/*
 * Spins a propeller about its own up axis using the same speed rules as the pedal animation: it
 * builds up while RotationInterface reports PEDAL, runs down toward idleSpeed while IDLE, and is
 * capped at maxSpeed.
 */
using UnityEngine;


public class PropellorScript : MonoBehaviour
{
    private float propeller_angular_speed;
    public float idleSpeed;
    public float propellerSpeed = 10.0f;
    public float propellerSlowdown = 5.0f;
    public float maxSpeed = 150.0f;

	// Use this for initialization
	void Start ()
    {
        propeller_angular_speed = 0.0f;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(RotationInterface.getCurrentState() == RotationInterface.PEDAL)
        {
            propeller_angular_speed += 180.0f * Mathf.Deg2Rad * propellerSpeed * Time.deltaTime;
        }
        else if (RotationInterface.getCurrentState() == RotationInterface.IDLE && propeller_angular_speed > idleSpeed)
        {
            propeller_angular_speed -= 180.0f * Mathf.Deg2Rad * propellerSlowdown * Time.deltaTime;
        }
        else
        {
            propeller_angular_speed = idleSpeed;
        }

        if(propeller_angular_speed > maxSpeed)
        {
            propeller_angular_speed = maxSpeed;
        }

        // The speed is used as degrees per frame and multiplied onto the current rotation, so the
        // turns add up about the local up axis. At the 150 cap, that is 150° per frame.
        transform.rotation *= Quaternion.AngleAxis(propeller_angular_speed, Vector3.up);
	}
}
