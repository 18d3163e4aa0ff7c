/*
 * Plays a rotor sound while the player pedals or the IMU rotation has any positive x, y or z
 * component, and stops it after period seconds with neither. It also plays ring or impact sounds
 * on trigger contact with Point or canyon objects.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]

public class GameAudio : MonoBehaviour
{

    //ref for all sound
    public AudioClip ring;
    public AudioClip impact;
    public AudioClip rotor;
    //time between sound clips
    public float period;
    public float time;
    private bool pedal;
    private AudioSource audio;
    private Quaternion cRotation;
    
	// Use this for initialization
	void Start ()
    {

        audio = GetComponent<AudioSource>();
        pedal = false;
        time = 0;
        period = 5;

	}

    void Update()
    {
        cRotation = IMUListener.getCurrentRotation();
        pedal = RotationInterface.getCurrentState() == RotationInterface.PEDAL; //check if player is pedaling

        // Any activity resets the idle timer; example: with period 5, the audio stops on the first
        // frame after more than 5 idle seconds.
        if (pedal || cRotation.z > 0 || cRotation.x > 0 || cRotation.y > 0)
        {
            time = 0;
            if (!audio.isPlaying)
            {
                audio.PlayOneShot(rotor, .2f);
            }
        }

        else
        {
            if (time > period)
            {
                audio.Stop();
            }
            time += Time.deltaTime;
        }
    }

    //play for point and wall
    void OnTriggerEnter(Collider point)
    {
        if (point.gameObject.tag == "Point")
        {
            audio.PlayOneShot(ring, .30f);
        }
        else if (point.gameObject.tag == "canyon")
        {
            audio.PlayOneShot(impact, .30f);
        }
    }
}
