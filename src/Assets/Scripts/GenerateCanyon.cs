using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Places 30 rows of two random canyon copies spaced 700 apart along z, with a start ring beside
/// each row.
/// </summary>
public class GenerateCanyon : MonoBehaviour
{

    public GameObject[] caynon;    //all canyon objects found in the scene
    public GameObject start_ring_prefab;
    public List<GameObject> root_rings_ref;
    private int index;  //index of the chosen canyon object
    Vector3 position;   //position of the next block
    float amplitude;    //amplitude of the sin wave, temp variable

    // Use this for initialization

    void Start()
    {

        // Only objects tagged canyon that are present at Start are found. With none, caynon[index]
        // throws.
        caynon = GameObject.FindGameObjectsWithTag("canyon"); //stores all objects with tag as canyon in it    
        Debug.Log("Caynon amount: " + caynon.Length);

        for (int i = 0; i < 30; i++)
        {
           
            float temp_z = i*1000;
          
            index = Random.Range(0, caynon.Length); //randomly choose an object
            amplitude = Random.Range(500.0F, 750.0F);  //randomize values from 500 to 750 so that, objects dont colide
            position.y = -30;                   //set y position = -30
            position.z = temp_z;                  //set z to temp_z
            // The sine is sampled at z = i*1000 radians, before z is reset to i*700 for placement.
            position.x = amplitude * Mathf.Sin(position.z);  //concept of sin wave
            position.z = i * 700;                       //set z  for consecutive blocks
            Instantiate(caynon[index], position, caynon[index].transform.rotation);

            // The ring sits 1000 left of the first copy, at the prefab's own height.
            Vector3 ring_pos = new Vector3(position.x - 1000f, start_ring_prefab.transform.position.y, position.z);
            root_rings_ref.Add(Instantiate(start_ring_prefab, ring_pos, Quaternion.identity));

            index = Random.Range(0, caynon.Length); //randomly choose an object
            amplitude = Random.Range(450.0F, 750.0F);  //randomize values from 450 to 750 so that, objects dont colide
            position.z = temp_z;                  //set z to temp_z
            // The second copy reuses the same sine sample but is shifted 2000 further left. y
            // stays -30 from above.
            position.x = amplitude * Mathf.Sin(position.z) - 2000;  //concept of sin wave - 2000
            position.z = i * 700;                       //set z  for consecutive blocks
            Instantiate(caynon[index], position, caynon[index].transform.rotation);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
