using UnityEngine;
using UnityEngine.VR;

public class Scaler : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
        // Global setting. MainMenuInterface sets 2, and the last Start to run wins.
        VRSettings.renderScale = 1.5f;
    }

    // Update is called once per frame
    void Update ()
    {

    }
}
