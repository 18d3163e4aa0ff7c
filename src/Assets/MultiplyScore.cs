/*
 * A trigger box that turns on a score multiplier when the Player enters it and shows "Multiplier
 * 2X" in blue on the RestartTag text. Score reads IsMultiply on contact and later calls
 * endIsMultiply to clear both the flag and the text.
 */
using UnityEngine;

public class MultiplyScore : MonoBehaviour {

    bool multiply;
    TextMesh restartTag;

    // Use this for initialization
    void Start () {
        restartTag = GameObject.Find("RestartTag").GetComponent<TextMesh>();
        multiply = false;
    }
	
	// Update is called once per frame
	void Update () {
	}

    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            multiply = true;
            restartTag.color = Color.blue;
            restartTag.text = "Multiplier 2X";
        }
    }

    public bool IsMultiply()
    {
        return multiply;
    }
    public void endIsMultiply()
    {
        multiply = false;
        restartTag.text = string.Empty;
    }
}
