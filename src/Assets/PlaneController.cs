/*
 * Flies the player's plane by applying forces to its Rigidbody, driven by the pedal state from
 * RotationInterface, the main camera's head pose and the W, E and Q keys. Before flight there is a
 * start-up phase: pedalling raises a static pedal counter, which StatusBar reads through
 * get_pedal_count, and long idling lowers it. Once the counter passes 100, flight begins. In
 * flight, each frame adds thrust or drag, then steering from head roll, then climbing or diving
 * from head pitch.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlaneController : MonoBehaviour
{
    private Rigidbody rb_ref;

    //both are in the Y direction only; we don't care about X or Z
    public static Vector3 gravity;
    private Vector3 normal_force;

    //used force to move forward
    private Vector3 thrust_force;

    //friction
    private Vector3 mu_force;

    //Reference height used to scale the lift
    private float origin_y;

    /// <summary>
    /// The count is static so other scripts can read it without a reference. It tracks start-up
    /// progress first, then is zeroed and counts thrust frames.
    /// </summary>
    private static int ped_count;

    private TextMesh txtB;
    private TextMesh txtA;

    //Must complete the startup pedal to start the game
    private bool is_started;
    /// <summary>
    /// In the start-up phase this list collects recent non-pedal frames, and any PEDAL frame
    /// empties it.
    /// </summary>
    private List<bool> pedal_history;

	public Transform joystick;
	public Transform joy_pivot;


    //Gravity is reduced to make the game more fun

    // Use this for initialization
    void Start ()
    {
        rb_ref = GetComponent<Rigidbody>();
        gravity = Vector3.down * 5.0f;

        normal_force = Vector3.zero;
        thrust_force = Vector3.zero;

        mu_force = Vector3.zero;

        // Sets the height scale used for force_val. At ten units above the start height the factor
        // is 1, and it grows as the plane gets lower: starting at y 0, the factor is 2 at height
        // 5.
        origin_y = 10.0f + transform.position.y;

        ped_count = 0;

        is_started = false;

        pedal_history = new List<bool>();

        txtB = GameObject.Find("DebugTX_B").GetComponent<TextMesh>();
        txtA = GameObject.Find("DebugTX_A").GetComponent<TextMesh>();
    }

    public static int get_pedal_count()
    {
        return ped_count;
    }

    /// <summary>
    /// Checks only the first 70 entries and stops at the first false. Callers must pass at least 70
    /// entries, or the indexing throws.
    /// </summary>
    private bool AND(List<bool> states)
    {
        bool ret = true;

        for (int i = 0; i < 70; i++)
        {
            ret = ret && states[i];

            if (!ret)
            {
                return false;
            }
        }

        return ret;
    }

    // Update is called once per frame
    void Update ()
    {

        //============================================================
        //Before game starts
        //============================================================

        if (!is_started)
        {
            if(RotationInterface.getCurrentState() == RotationInterface.PEDAL)
            {
                ped_count++;
                pedal_history.Add(true);
                pedal_history.Clear();
            }
            else
            {
                pedal_history.Add(false);
            }

            // After 70 idle frames in a row, each further idle frame takes back one point (never
            // below 0) and drops the oldest entry, so the list returns to 69.
            if(pedal_history.Count >= 70)
            {
                if(!AND(pedal_history) && ped_count > 0)
                {
                    ped_count--;
                }

                pedal_history.RemoveAt(0);
            }

            txtA.text = "" + ped_count;
            
            // Flight needs 101 net pedal frames, after which the counter is zeroed for reuse
            // during flight.
            if(ped_count > 100)
            {
                is_started = true;
                ped_count = 0;
            }
        }
        //============================================================
        //After game starts
        //============================================================
        else
        {
            //Pedalling forward
            if ((Input.GetKey(KeyCode.W) || RotationInterface.getCurrentState() == RotationInterface.PEDAL) && rb_ref.velocity.magnitude < 140)
            {
                ped_count++;
                thrust_force = transform.forward * -100.0f;
                rb_ref.AddForce(thrust_force);

                Debug.Log(rb_ref.velocity.y);
                rb_ref.velocity = Vector3.Lerp(rb_ref.velocity, new Vector3(rb_ref.velocity.x, 0, rb_ref.velocity.z), 5 * Time.deltaTime);
            }
            //We are not moving forward, bring it to an idle state
            else if (Vector3.Dot(-1*transform.forward.normalized, rb_ref.velocity.normalized) > 0)
            {
                mu_force = transform.forward * 10;
                
                if(rb_ref.velocity.z < 80)
                {
                    rb_ref.AddForce(Vector3.down * 9.8f);
                }
                
                rb_ref.AddForce(mu_force);
            }
            else
            {
                // In any other case, horizontal velocity eases toward zero very slowly, by 1/8 of
                // deltaTime per frame.
                rb_ref.velocity = Vector3.Lerp(rb_ref.velocity, new Vector3(0, rb_ref.velocity.y, 0), 0.125f * Time.deltaTime);
            }

            // force_val is the speed, times how closely the velocity points along
            // transform.forward (clamped to 0..1), times the height factor. With gravity at 5
            // down, normal_force works out to 0.25 times force_val, pointing up.
            float force_val = Mathf.Clamp(Vector3.Dot(transform.forward.normalized, rb_ref.velocity.normalized), 0, 1) *
            rb_ref.velocity.magnitude * (origin_y / transform.position.y);

            normal_force = -0.05f * gravity * force_val;

            //Horizontal turning by tilting the head left or right
            if (Camera.main.transform.up.y < 0.9f)
            {
                if (Camera.main.transform.up.x > 0.25f)
                {
                    txtB.text = "right";
                    rb_ref.AddForce(Vector3.right * 100);
                }
                else if (Camera.main.transform.up.x < -0.25f)
                {
                    txtB.text = "left";
                    rb_ref.AddForce(Vector3.left * 100);
                }
                else
                {
                    rb_ref.velocity = Vector3.Lerp(rb_ref.velocity, new Vector3(0, rb_ref.velocity.y, rb_ref.velocity.z), 5 * Time.deltaTime);

                }
            }
            else
            {
                txtB.text = "Straight";

            }

            //Rising and lowering (E or Q = up or down)
            if (rb_ref.gameObject.transform.position.y < 205)
            {
                if ((Camera.main.transform.forward.y > .5 || Input.GetKey(KeyCode.E)))
                {
                    txtB.text = "up";
                    rb_ref.AddForce(Vector3.up * 20);
                }
                else if (Camera.main.transform.forward.y < -.5 || Input.GetKey(KeyCode.Q))
                {
                    txtB.text = "down";
                    rb_ref.AddForce(Vector3.down * 20);
                }
                else
                {
                    txtB.text = "leveling";
                }
            }
        }
    }
}
