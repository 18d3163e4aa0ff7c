/*
 * Shows a difficulty menu whose Easy, Medium and Hard handlers set the shared downward gravity to
 * 3, 4 or 5 units and then hide the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class Difficulties : MonoBehaviour {

    // create static menu for difficulties
    public Canvas menu;
    public Button easy;
    public Button medium;
    public Button hard;
    int difficulty;
    

	// Use this for initialization
	void Start ()
    {
        menu = menu.GetComponent<Canvas>();
        menu.enabled = true;
	}

   public void Easy()
    {
        // gravity is static, so the chosen value stays set after this menu is hidden.
        PlaneController.gravity = Vector3.down * 3;
        menu.enabled = false;

    }

    public void Medium()
    {
        PlaneController.gravity = Vector3.down * 4;
        menu.enabled = false;
    }

    public void Hard()
    {
        PlaneController.gravity = Vector3.down * 5;
        menu.enabled = false;

    }
    
    
    
    
    //Update is called once per frame
    void Update ()
    {




	}


}
