using UnityEngine;

public class DetachCamera : MonoBehaviour
{

}
