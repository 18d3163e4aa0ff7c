/*
 * Lays down a path of 120-unit canyon blocks, one every period seconds until about 40 are placed.
 * A direction state steers it: dir 0 advances along +z, 1 along +x and 2 along -x. Awake fills
 * three prefab pools and Start places the first straight block. Update then draws a random prefab
 * from the pool for the current direction, places it at (x, 0, z) and moves x or z on by 120. Turn
 * prefabs switch the direction; straight prefabs keep it.
 */
using UnityEngine;

public class CanyonGenerator : MonoBehaviour {

    /// <summary>
    /// Awake runs before Start, so these pools are filled before the first block is placed.
    /// </summary>
    public Transform[] canyons = new Transform[6];
    public Transform[] canyons_right = new Transform[5];
    public Transform[] canyons_left= new Transform[5];
    public Transform canyon_straightA;
    public Transform canyon_straightB;
    public Transform canyon_straight_obstacles;
    public Transform canyon_tunnel;
    public Transform canyon_straightA_turn;
    public Transform canyon_straightB_turn;
    public Transform canyon_straight_obstacles_turn;
    public Transform canyon_tunnel_turn;
    public Transform canyon_turn_right;
    public Transform canyon_turn_left;
    public Transform canyon_turn_forward_right;
    public Transform canyon_turn_forward_left;
    private float nextBlock;

    /// <summary>
    /// 0 means heading +z, 1 heading +x after a right turn, 2 heading -x after a left turn.
    /// </summary>
    public int dir = 0;
    public int blocks = 0;

    public float x = 2;
    public float z = 120;

    public float period = 2;

    void Awake() {
        canyons[0] = canyon_straightA;
        canyons[1] = canyon_straightB;
        canyons[2] = canyon_tunnel;
        canyons[3] = canyon_straight_obstacles;
        canyons[4] = canyon_turn_left;
        canyons[5] = canyon_turn_right;

        canyons_right[0] = canyon_straightA_turn;
        canyons_right[1] = canyon_straightB_turn;
        canyons_right[2] = canyon_straight_obstacles_turn;
        canyons_right[3] = canyon_tunnel_turn;
        canyons_right[4] = canyon_turn_forward_right;

        canyons_left[0] = canyon_straightA_turn;
        canyons_left[1] = canyon_straightB_turn;
        canyons_left[2] = canyon_straight_obstacles_turn;
        canyons_left[3] = canyon_tunnel_turn;
        canyons_left[4] = canyon_turn_forward_left;
    }

	// Use this for initialization
	void Start () {
        // Placed at the default x and z; z then moves to 240 so the first random block sits right
        // after it.
        Instantiate(canyon_straightA, new Vector3(2, 0, 120), Quaternion.identity);
        z = z + 120;
	}
	
	// Update is called once per frame
	void Update () {
        
        //x = 2
        //z = 120
        if (Time.time > nextBlock && blocks<40)
        {
            if (dir == 0)
            {
                nextBlock += period;
                // Random.Range with ints excludes the upper bound, so all six prefabs can be
                // drawn, and two of the six are turns.
                int activeIndex = Random.Range(0, 6);
                Transform canyon = canyons[activeIndex];
                Instantiate(canyon, new Vector3(x, 0, z), Quaternion.identity);
                if (canyon == canyon_turn_left)
                {
                    x = x - 120;
                    dir = 2;
                }
                else if (canyon == canyon_turn_right)
                {
                    // Example: from (2, 240) a right turn moves x to 122, and the next block is
                    // drawn from canyons_right.
                    x = x + 120;
                    dir = 1;
                }
                else
                {
                    z = z + 120;
                }
                blocks++;
            }
            // These are separate ifs, so after a turn in the dir 0 branch this branch also runs in
            // the same frame, placing a second block and advancing nextBlock twice.
            if (dir == 1)
            {
                nextBlock += period;
                int activeIndex = Random.Range(0, 5);
                Transform canyon = canyons_right[activeIndex];
                Instantiate(canyon, new Vector3(x, 0, z), transform.rotation);
                if (canyon == canyon_turn_forward_right)
                {
                    z = z + 120;
                    dir = 0;


                }
                else
                {
                    x = x + 120;
                }
                blocks++;
            }

            if (dir == 2)
            {
                nextBlock += period;
                int activeIndex = Random.Range(0, 5);
                Transform canyon = canyons_left[activeIndex];
                Instantiate(canyon, new Vector3(x, 0, z), transform.rotation);
                if (canyon == canyon_turn_forward_left)
                {
                    z = z + 120;
                    dir = 0;


                }
                else
                {
                    x = x - 120;
                }
                blocks++;
            }
        }
	}
}
