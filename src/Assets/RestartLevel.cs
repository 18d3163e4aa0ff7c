using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Trigger that reloads the level on contact.
/// </summary>
public class RestartLevel : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    //Once a Player has hit this, the level is reloaded
    private void OnTriggerEnter(Collider col)
    {   
        // Reloading the scene resets all scene state, including the score text.
        if (col.tag == "Player")
        {
            SceneManager.LoadScene("level_prototype");
        }
    }
}
