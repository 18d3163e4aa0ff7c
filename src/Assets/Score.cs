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
        int score_val = 0;

        score_val = int.Parse(score.text);
        score_val -= (n * 100);

        string score_val_txt = string.Format("{0:000000}", score_val);

        score.text = score_val_txt;
    }

    public void RingHit(float n)
    {
        int score_val = 0;
        float score_val2 = 0;

        score_val2 = float.Parse(score.text);
        if (doubleScore) {
            score_val2 += (n * 2 * 1000);
        }
        else {
            score_val2 += (n * 1000);
        }
        score_val = (int)score_val2;

        string score_val_txt = string.Format("{0:000000}", score_val);

        score.text = score_val_txt;
    }


    public void FinalScore(int min, int sec, int milsec)
    {
        double finalScore = double.Parse(score.text);
    }
}
