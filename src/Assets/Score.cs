/*
 * Keeps the score as six-digit text on the Score TextMesh and parses it back on each change.
 * Passing through a Point trigger adds 1000 times that ring's value, doubled while the multiplier
 * is on. Touching the MultiplyBox copies its flag, and after 5 seconds of doubling the flag and
 * the box are both reset.
 */
using UnityEngine;

public class Score : MonoBehaviour
{
    TextMesh score;

    bool doubleScore = false;
    GameObject box;

    float time;

    // Use this for initialization
    void Start()
    {
        doubleScore = false;

        score = GameObject.Find("Score").GetComponent<TextMesh>();
        box = GameObject.Find("MultiplyBox");
        score.text = "000000";
    }

    // Update is called once per frame
    void Update()
    {
        if (doubleScore)
        {

            time += Time.deltaTime;

            if (time >= 5)
            {
                time = 0;
                doubleScore = false;
                box.GetComponent<MultiplyScore>().endIsMultiply();
            }
        }

    }
    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Point")
        {
            RingHit(col.GetComponent<RingData>().getRingScore());
        }
        if (col.tag == "MultiplyBox")
        {
            Multiply(col.GetComponent<MultiplyScore>().IsMultiply());
        }
    }

    public void Multiply(bool ans)
    {
        doubleScore = ans;
    }

    public void Crashed(int n)
    {
        // The text is the only store of the score, so it must stay numeric. A penalty of n*100 can
        // take it below zero, and the format then writes it as, for example, -000100.
        int score_val = int.Parse(score.text);
        score_val -= (n * 100);

        score.text = string.Format("{0:000000}", score_val);
    }

    public void RingHit(float n)
    {
        float score_val = float.Parse(score.text);
        if (doubleScore) {
            score_val += (n * 2 * 1000);
        }
        else {
            score_val += (n * 1000);
        }

        // For example, a ring value of 0.25 adds 250, or 500 when doubled. The sum is truncated to
        // an int before formatting.
        score.text = string.Format("{0:000000}", (int)score_val);
    }


    public void FinalScore(int min, int sec, int milsec)
    {
        double finalScore = double.Parse(score.text);
    }
}
