/*
 * Copies the IMU orientation onto this object each frame and turns the IMU angular speed into a
 * static pedal state. Other scripts read that state through getCurrentState, and a debug label
 * shows its name.
 */
using UnityEngine;
using UnityEngine.VR;


public class RotationInterface : MonoBehaviour
{
    public const int IDLE = 0;      //inactive device state
    public const int PEDAL = 1;     //pedal down

    private static int current_state;

    private TextMesh txt;

    private Quaternion cRotation;

    private Vector3 ref_vect;

    public RotationInterface()
    {

    }

    // Use this for initialization
    void Start ()
    {
        txt = GameObject.Find("DebugTX_B").GetComponent<TextMesh>();
        cRotation = Quaternion.identity;
        current_state = IDLE;
        ref_vect = Vector3.forward;
    }
	
	// Update is called once per frame
	void Update ()
    {
        cRotation = IMUListener.getCurrentRotation();

        transform.rotation = cRotation;

        // A touch stores the current facing as the reference vector.
        if(Input.touchCount > 0)
        {
            ref_vect = transform.forward.normalized;
        }

        // An angular speed above 0.85 in either direction counts as pedalling. The state is
        // recomputed every frame, so it falls back to IDLE on the first slow frame.
        if(Mathf.Abs(IMUListener.getAngularSpeed()) > 0.85)
        {
            current_state = PEDAL;
        }
        else
        {
            current_state = IDLE;
        }

        switch(current_state)
        {
            case IDLE:
                txt.text = "Idle";
                break;

            case PEDAL:
                txt.text = "Pedalling";
                break;

            case 2:
                txt.text = "Pedal down";
                break;
            default:
                txt.text = "WHAT!?";
                break;
        }
	}

    public static int getCurrentState()
    {
        return current_state;
    }
}
