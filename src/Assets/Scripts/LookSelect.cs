using UnityEngine;
using UnityEngine.SceneManagement;

public class LookSelect : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //ray to shoot infront of the camera to check if an object is hit
        Ray ray = new Ray(transform.position, transform.forward);
        RaycastHit hitObject;
      

        Vector3 headDir = transform.forward.normalized;

        // This points from the button to the camera, so looking straight at it gives a dot near
        // -1. Abs accepts either sign.
        Vector3 buttonDir = (transform.position - GameObject.Find("QButton").transform.position).normalized;
        


        //check dot product for the head direction and the first person view direction so that camera can see button
        if (Mathf.Abs(Vector3.Dot(headDir, buttonDir)) > 0.985f)
        {
            GameObject.Find("Pointer").GetComponent<Renderer>().enabled = true;
        }
        else
        {
            GameObject.Find("Pointer").GetComponent<Renderer>().enabled = false;
        }
        //draw ray
        Debug.DrawRay(transform.position, transform.forward);

        //fire1 is ctrl+left mouse, case to check if ctrl+lmouse is pressed while the ray hits the quit button, then load main menu
        if (Input.GetButton("Fire1") && Physics.Raycast(ray, out hitObject) && (hitObject.collider.gameObject.name == "QButton"))
        {

            SceneManager.LoadScene("main_menu");
        }

    }
}
