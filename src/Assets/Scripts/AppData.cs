using UnityEngine;

public class AppData : MonoBehaviour {
	public AndroidJavaClass imuReader; //so it can survive through deaths
	public float difficulty;
	// Use this for initialization
	void Start () {
		// Keeps this object, and the imuReader it holds, across scene loads.
		DontDestroyOnLoad(this);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
