/*
 * Ends the flight when the Player enters this trigger: the player is stopped, the end screen shows
 * the score text, a grey overlay fades in and the main_menu scene loads ten seconds later. Start
 * hides the end text and makes the overlay fully transparent, and Update runs the fade once
 * begin_fade is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameEnder : MonoBehaviour {

    private bool begin_fade;

    private Material mat_ref;

    private GameObject endText;

    private TextMesh score;


	// Use this for initialization
	void Start ()
	{
	    mat_ref = GameObject.Find("fade_to_grey").GetComponent<MeshRenderer>().material;
		endText = GameObject.Find("end_screen");
		endText.GetComponent<MeshRenderer>().enabled = false;
	    score = GameObject.Find("Score").GetComponent<TextMesh>();
		Vector4 old_color = new Vector4(mat_ref.color.r, mat_ref.color.g, mat_ref.color.b, mat_ref.color.a);
		mat_ref.SetColor("_Color", new Color(old_color.x,old_color.y,old_color.z,.0f));
	}
	
	// Update is called once per frame
	void Update () {
	    if (begin_fade)
	    {
			Vector4 old_color = new Vector4(mat_ref.color.r, mat_ref.color.g, mat_ref.color.b, mat_ref.color.a);
			Vector4 new_color = new Vector4(mat_ref.color.r, mat_ref.color.g, mat_ref.color.b, 1);
			// Moves alpha a deltaTime fraction of the remaining gap toward 1 each frame; at 60 fps
			// that is about 1.7% per frame, or roughly 95% opaque after 3 seconds.
			Vector4 lerped_color = Vector4.Lerp(old_color, new_color, Time.deltaTime);
		    endText.GetComponent<TextMesh>().text = "Good Flight\n" +
		                                            "Your score:\n" +
		                                            score.text;
			endText.GetComponent<MeshRenderer>().enabled = true;
			
			GameObject.Find("AIRPLANE").GetComponent<Rigidbody>().velocity = Vector3.zero;

			mat_ref.SetColor("_Color", new Color(lerped_color.x, lerped_color.y, lerped_color.z, lerped_color.w));
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			begin_fade = true;
			other.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
			Invoke("ret_to_menu", 10);
		}
	}

	void ret_to_menu()
	{
		SceneManager.LoadScene("main_menu");	
	}
}
