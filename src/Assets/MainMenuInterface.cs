/*
 * Drives the VR main menu: it slides between the main tablet and the settings tablet, animates
 * waiting dots while the IMU connection is pending, and reads button presses through a ray cast
 * from this object. Start caches every scene object it needs by name, so those names must exist
 * when the scene loads. Each frame, Update first moves the tablets, then sets the status text and
 * dots, and then handles a held Fire1 press on whatever the ray hits. The chosen difficulty is
 * written as 0.75, 1 or 1.25 to the AppData component on the IMP_Persistant object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.VR;


public class MainMenuInterface : MonoBehaviour
{
    
    /// <summary>
    /// The selected difficulty button gets selectedMaterial, and the other two get their own
    /// material back.
    /// </summary>
    public Material selectedMaterial;
    public Material easyMaterial;
    public Material medMaterial;
    public Material hardMaterial;
    
    /// <summary>
    /// These three button objects have their materials swapped whenever a difficulty is picked.
    /// </summary>
    private GameObject e_ref;
    private GameObject m_ref;
    private GameObject h_ref;

    private int difficulty;

    private GameObject mmTablets;
    private GameObject sttTablet;

    /// <summary>
    /// endPos is ten units above the world origin, where the main tablet flies while settings are
    /// open. startPos is the main tablet's resting spot, which the settings tablet takes over.
    /// hidePos is where the settings tablet rests while hidden.
    /// </summary>
    private Vector3 endPos;
    private Vector3 startPos;
    private Vector3 hidePos;

    /// <summary>
    /// Its waiting flag gates the Start button, the dot animation and the status colours.
    /// </summary>
    private ConnectToIMU imu_status;

    private GameObject bluetooth_text;
    private GameObject info_text;

    private GameObject wd_1;
    private GameObject wd_2;
    private GameObject wd_3;

    /// <summary>
    /// inSettings picks which tablet Update brings into view, and timeElapsed paces the dots at one
    /// step per second.
    /// </summary>
    private bool inSettings;
    private float timeElapsed;

	// Use this for initialization
	void Start ()
    {
        // Renders the VR eye textures at twice the default resolution.
        VRSettings.renderScale = 2f;

        e_ref = GameObject.Find("Difficulty_Easy");
        m_ref = GameObject.Find("Difficulty_Medium");
        h_ref = GameObject.Find("Difficulty_Hard");

        mmTablets = GameObject.Find("Menu");
        sttTablet = GameObject.Find("Menu_Settings");

        // Both resting positions are captured before anything moves, so the two tablets can later
        // swap places.
        startPos = mmTablets.transform.position;
        endPos = Vector3.up * 10;

        hidePos = sttTablet.transform.position;

        imu_status = GameObject.Find("IMU_Init").GetComponent<ConnectToIMU>();

        bluetooth_text = GameObject.Find("bluetooth_warning");
        info_text = GameObject.Find("sta_des_text");

        wd_1 = GameObject.Find("dot_1");
        wd_2 = GameObject.Find("dot_2");
        wd_3 = GameObject.Find("dot_3");

        // Every menu load resets the stored difficulty to the Easy value, 0.75, which matches the
        // Easy highlight set just below.
        GameObject.Find("IMP_Persistant").GetComponent<AppData>().difficulty = 0.75f;

        e_ref.GetComponent<MeshRenderer>().material = selectedMaterial;
    }

    //Hide game object
    void hideAll(GameObject obj)
    {
        // Only the renderers are turned off, which hides the tablet while its objects stay active.
        // GetComponentsInChildren also returns obj's own renderer.
        MeshRenderer[] rs = obj.GetComponentsInChildren<MeshRenderer>();

        foreach (MeshRenderer r in rs)
        {
            r.enabled = false;
        }
    }

    void showAll(GameObject obj)
    {
        MeshRenderer[] rs = obj.GetComponentsInChildren<MeshRenderer>();

        foreach (MeshRenderer r in rs)
        {
            // While the IMU is waiting, the three dots are left to the cycle in Update.
            // Re-enabling them here every frame would show all three at once.
            if (imu_status.waiting && (r.gameObject.name == "dot_1" || r.gameObject.name == "dot_2" || r.gameObject.name == "dot_3"))
            {
                continue;
            }

            r.enabled = true;
        }
    }

	// Update is called once per frame
	void Update ()
    {
        if (inSettings)
        {
            showAll(sttTablet);

            // A Lerp by Time.deltaTime closes a fixed fraction of the remaining gap each frame,
            // about 1/60 at 60 fps, so the tablets ease in and never quite arrive. The 2-unit
            // check below therefore decides when the leaving tablet counts as gone.
            mmTablets.transform.position = Vector3.Lerp(mmTablets.transform.position, endPos, Time.deltaTime);
            sttTablet.transform.position = Vector3.Lerp(sttTablet.transform.position, startPos, Time.deltaTime);

            if ((mmTablets.transform.position - endPos).magnitude < 2)
            {
                hideAll(mmTablets);
            }
        }
        else
        {
            showAll(mmTablets);
            sttTablet.transform.position = Vector3.Lerp(sttTablet.transform.position, hidePos, Time.deltaTime);
            mmTablets.transform.position = Vector3.Lerp(mmTablets.transform.position, startPos, Time.deltaTime);

            if ((sttTablet.transform.position - hidePos).magnitude < 2)
            {
                hideAll(sttTablet);
            }
        }

        // This counter grows every frame and is reset only when a dot step happens, so after time
        // spent outside the waiting state the first step can come at once.
        timeElapsed += Time.deltaTime;

        if (imu_status.waiting && !inSettings)
        {
            info_text.GetComponent<MeshRenderer>().enabled = false;
            bluetooth_text.GetComponent<MeshRenderer>().enabled = true;

            GameObject.Find("sta_text").GetComponent<TextMesh>().color = new Color(0.4f, 0.4f, 0.4f);

            // Advances one dot per second through none, 1, 1-2, 1-2-3 and back to none. Each
            // branch turns on the lowest dot that is still off, or clears all three when all are
            // on.
            if (timeElapsed > 1)
            {
                if (wd_1.GetComponent<MeshRenderer>().enabled)
                {
                    if (wd_2.GetComponent<MeshRenderer>().enabled)
                    {
                        if (wd_3.GetComponent<MeshRenderer>().enabled)
                        {
                            wd_1.GetComponent<MeshRenderer>().enabled = false;
                            wd_2.GetComponent<MeshRenderer>().enabled = false;
                            wd_3.GetComponent<MeshRenderer>().enabled = false;
                        }
                        else
                        {
                            wd_3.GetComponent<MeshRenderer>().enabled = true;
                        }
                    }
                    else
                    {
                        wd_2.GetComponent<MeshRenderer>().enabled = true;
                    }
                }
                else
                {
                    wd_1.GetComponent<MeshRenderer>().enabled = true;
                }

                timeElapsed = 0;
            }

        }
        else if (!inSettings)
        {
            info_text.GetComponent<MeshRenderer>().enabled = true;
            bluetooth_text.GetComponent<MeshRenderer>().enabled = false;

            GameObject.Find("sta_text").GetComponent<TextMesh>().color = new Color(1f, 1f, 1f);

            wd_1.GetComponent<MeshRenderer>().enabled = false;
            wd_2.GetComponent<MeshRenderer>().enabled = false;
            wd_3.GetComponent<MeshRenderer>().enabled = false;
        }

        RaycastHit hit;
        // The pointer ray starts at this object and points along its local down axis.
        // Debug.DrawRay only draws it in the editor.
        Ray ray = new Ray(transform.position, -1 * transform.up);

        Debug.DrawRay(transform.position, -1 * transform.up);

        // GetButton is true on every frame the button is held, so the matching action repeats each
        // frame until it is released.
        if (Input.GetButton("Fire1") && Physics.Raycast(ray, out hit))
        {
            // Starting the level is refused while the IMU is still waiting.
            if (hit.collider.gameObject.name == "Start_Button" && !imu_status.waiting)
            {
                Debug.Log("Start");

                SceneManager.LoadScene("level_prototype");
            }

            if (hit.collider.gameObject.name == "Settings_Button")
            {
                inSettings = true;

                Debug.Log("Set");
            }

            if (hit.collider.gameObject.name == "Quit_Button")
            {
                Application.Quit();
            }

            // Back and the difficulty buttons act only while in settings, while Settings and Quit
            // act from either screen.
            if (hit.collider.gameObject.name == "Back_Button" && inSettings)
            {
                inSettings = false;
            }

            // Each difficulty button stores its value (Easy 0.75, Medium 1, Hard 1.25), highlights
            // itself and restores the other two buttons' own materials.
            if (hit.collider.gameObject.name == "Difficulty_Easy" && inSettings)
            {
                GameObject.Find("IMP_Persistant").GetComponent<AppData>().difficulty = 0.75f;

                difficulty = 0;

                hit.collider.gameObject.GetComponent<MeshRenderer>().material = selectedMaterial;
                m_ref.GetComponent<MeshRenderer>().material = medMaterial;
                h_ref.GetComponent<MeshRenderer>().material = hardMaterial;
            }

            if (hit.collider.gameObject.name == "Difficulty_Medium" && inSettings)
            {
                GameObject.Find("IMP_Persistant").GetComponent<AppData>().difficulty = 1f;

                difficulty = 1;

                hit.collider.gameObject.GetComponent<MeshRenderer>().material = selectedMaterial;
                e_ref.GetComponent<MeshRenderer>().material = easyMaterial;
                h_ref.GetComponent<MeshRenderer>().material = hardMaterial;
            }

            if (hit.collider.gameObject.name == "Difficulty_Hard" && inSettings)
            {
                GameObject.Find("IMP_Persistant").GetComponent<AppData>().difficulty = 1.25f;

                difficulty = 2;

                hit.collider.gameObject.GetComponent<MeshRenderer>().material = selectedMaterial;
                m_ref.GetComponent<MeshRenderer>().material = medMaterial;
                e_ref.GetComponent<MeshRenderer>().material = easyMaterial;
            }
        }
    }
}
