/*
 * Counts down a round timer, pausing the countdown while bonus time from collected rings drains,
 * and shows rings, time left and bonus on the "Score" text. Ring triggers add ten bonus seconds
 * and a point, and any other trigger clears the bonus. Running out of time or touching "Finish"
 * calls gameOver, which shows a letter grade and freezes the game by setting Time.timeScale to
 * zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{

    public int score;
    TextMesh TimeText;
    TextMesh EndText;
    public float timeLeft = 60;
    public float bonus;
    bool isFinished = false;


    // Use this for initialization
    void Start()
    {

        GameObject.Find("EndTXT").GetComponent<Renderer>().enabled = false;
        EndText = GameObject.Find("EndTXT").GetComponent<TextMesh>();
        TimeText = GameObject.Find("Score").GetComponent<TextMesh>();


    }


    void Update()
    {

        // The countdown resumes only when bonus is exactly zero, which the clamp below restores
        // once it drains.
        if (bonus == 0)
        {
            timeLeft -= Time.deltaTime;
        } else {

            bonus -= Time.deltaTime;
            if (bonus < 0){
                bonus = 0;
            }

        }
        TimeText.text = "Rings: " + score + " - Time Left: " + Mathf.Round(timeLeft) + "s - Bonus Time: " + Mathf.Round(bonus);
        if (timeLeft < 0 || getFinished())
        {
            if (timeLeft < 0){
                timeLeft = 0;
            }

            gameOver();
        }
    }

    public void gameOver()
    {
        GameObject.Find("EndTXT").GetComponent<Renderer>().enabled = true;
        GameObject.Find("Score").GetComponent<Renderer>().enabled = false;
        char grade = this.Finish(timeLeft, score);
        EndText.text = "The time is up !! - Your grade is: " + grade;
        Time.timeScale = 0f;
    }


    public bool getFinished()
    {
        return isFinished;
    }

    public void setFinished(bool state)
    {
        isFinished = state;
    }

    void OnTriggerEnter(Collider point)
    {

        if (point.gameObject.tag == "Point")
        {
            bonus += 10;
            Destroy(point.gameObject);
            score += 1;
        } else {
            bonus = 0;

        }

        if (point.gameObject.tag == "Finish")
        {
            this.setFinished(true);

        }


    }

    /// <summary>
    /// Grade sums seconds left and rings, e.g. 30 plus 55 gives 85, above 80 but not 100, so 'A'.
    /// </summary>
    public char Finish(float timeleft, int score) {

        float grade = timeleft + score;
		char ret = 'D';

		if (grade > 100) 
		{
			ret = 'S';
		}
        else if(grade > 80)
		{
			ret = 'A';
		}
        else if(grade > 60)
		{
			ret = 'B';
		}
        else if(grade > 40)
		{
			ret = 'C';

		}

        return ret;

    }

}
