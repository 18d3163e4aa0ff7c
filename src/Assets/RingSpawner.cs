using UnityEngine;

public class RingSpawner : MonoBehaviour
{
    public GameObject prefab;
    public int amountOfRings;                       //How many rings will spawn
    public float ringRingDistance;                  //Distance between consecutive rings
    public float xOffset, yOffset;                  //What is the max deviation from the center of the middle ring on the X and Y axis
    public float minimumFadeDistance = 60;

    private GameObject last_ring;
    private float last_z;
    private Vector3 last_pos;


    // Use this for initialization
    void Start ()
    {
        // last_ring is never reassigned, so every ring is placed relative to the spawner and takes
        // its rotation.
        last_ring = this.gameObject;
        last_z = 0;
        last_pos = last_ring.transform.position;

        for (int i = 0; i < amountOfRings; i++)
        {
            float new_x = last_ring.transform.position.x + Random.Range(-1 * xOffset, xOffset);
            float new_y = last_ring.transform.position.y + Random.Range(-1 * yOffset, yOffset);

            // last_z ends each step as the last ring's z offset from the spawner, so rings sit at
            // 1, 2, 3 times ringRingDistance. With 50 that gives 50, 100, 150. Each x and y lies
            // within the offsets of the spawner.
            float new_z = last_ring.transform.position.z + last_z + ringRingDistance;

            Vector3 new_pos = new Vector3(new_x, new_y, new_z);
            Vector3 normal_dir = (last_pos - new_pos).normalized;
            // The more a ring sits off the straight line from the previous one, the more points it
            // gives. A ring straight ahead scores 0, and the score stays under 100 while the
            // distance is positive.
            float ring_val = (1 - Mathf.Abs(Vector3.Dot(normal_dir, Vector3.forward)))*100;
            GameObject ring = GameObject.Instantiate(prefab, new_pos, last_ring.transform.rotation);
            //notice how each ring will have different point values
            ring.GetComponent<RingData>().setRingScore(ring_val);
            last_pos = ring.transform.position;
            last_z = new_pos.z - last_ring.transform.position.z;
        }
    }

    // Update is called once per frame
    void Update ()
    {
		
	}
}
