/*
 * Holds the point value of one ring, which RingSpawner sets and Score reads when the player passes
 * through.
 */
using UnityEngine;

public class RingData : MonoBehaviour
{
    public float ringScoreMultiplier = 0.25f;
    public RingData()
    {

    }

    public void setRingScore(float scoreMulti)
    {
        ringScoreMultiplier = scoreMulti;
    }

    public float getRingScore()
    {
        return ringScoreMultiplier;
    }
}
