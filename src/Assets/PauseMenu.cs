using UnityEngine.SceneManagement;
using UnityEngine.VR;
using UnityEngine;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{

    public Canvas Pause;
    public Button Resume;
    public Button mainMenu;
    public Button Exit;
    public Button Classes;
    public Canvas ClassesMenu;
    // Use this for initialization
    void Start()
    {
        // Each field is dereferenced here, so all six must be assigned in the inspector.
        Pause = Pause.GetComponent<Canvas>();
        ClassesMenu = ClassesMenu.GetComponent<Canvas>();
        Resume = Resume.GetComponent<Button>();
        mainMenu = mainMenu.GetComponent<Button>();
        Exit = Exit.GetComponent<Button>();
        Classes = Classes.GetComponent<Button>();
        Pause.enabled = false;
        // Disabling the Button component stops it reacting to clicks, but its graphic stays on
        // screen.
        Classes.enabled = false;
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }

    // Update is called once per frame
    void Update()
    {
    }
    //Resume the game
    public void ResumeGame()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        Pause.enabled = false;
        // Destroys the object this script sits on, so none of these handlers can run afterwards.
        Destroy(this.gameObject);
    }
    //Load MenuScene for the Menu Screen of the Game
    public void MainMenu()
    {
        SceneManager.LoadScene("main_menu");
    }
    //Exit the Game
    public void ExitGame()
    {
        Application.Quit();
    }
    //use to show the class Menu
    public void Class()
    {
        Pause.enabled = false;
        ClassesMenu.enabled = true;
    }
    //Use to show the Pause Menu
    public void Paus()
    {
        // Shows the cursor, but its lock state is left as set in Start.
        Pause.enabled = true;
        ClassesMenu.enabled = false;
        Cursor.visible = true;
    }
}
