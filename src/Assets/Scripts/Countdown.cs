using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Shows 3, 2, 1 and then the go message, then unpauses time and sets the static play flag.
/// </summary>
public class Countdown : MonoBehaviour {

    //cowntdown canvas 
    public Text count;
    public Canvas countdown;

    int num;

    public float period;

    float nextNumber;
    float nextNumber2;
    
    public static bool play;

    //one more time passsed
    bool passed;

	// Use this for initialization
	void Start () {
        countdown = countdown.GetComponent<Canvas>();
        count = count.GetComponent<Text>();
        countdown.enabled = true;
        num = 3;
        count.text = num.ToString();
        nextNumber = 0;

        period = 1.3f;

        play = false;
        passed = false;


	}
	
	// Update is called once per frame
	void Update () {
        //in between timer
        if (num > 0)
        {
            // With period 1.3, the numbers appear at about 0, 1.3 and 2.6 seconds, and the message
            // at 3.9.
            if (Time.time > nextNumber)
            {
                count.text = num.ToString();
                num--;
                // Wait only delays its own coroutine, not this Update.
                StartCoroutine(Wait());
                nextNumber += period;
            }
        }
        //at zero timer
        else if(Time.time > nextNumber)
        {
            count.text = "LET'S GOOO !!";
            // passed holds the message for one extra period, so play starts at about 5.2 seconds.
            if (!passed)
            {
                nextNumber += period;
                passed = true;
            }
            //easy to forget
            if (Time.time > nextNumber)
            {
                // This repeats every frame after that point, and both calls tolerate repeating.
                UnpauseGame();
                Play();
            }
        }

	}
    //Method to pause the game time scale
    public void PauseGame()
    {
        Time.timeScale = 0; //pause played
    }
    //Method to unpause the game time scale
    public void UnpauseGame()
    {
        Time.timeScale = 1; //time resumed
    }


    //wait for countdown to go to next number
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(3);
    }

    //Method to start the flight and cancel the countdown UI canvas
    public void Play()
    {
         
          countdown.enabled = false;
          play=true; //start animation
    }
}
