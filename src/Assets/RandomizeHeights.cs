using UnityEngine;

public class RandomizeHeights : MonoBehaviour {
    //for the amount the height will randomize.
    public float LowestHillHeight;
    public float HighestHillHeight;
    public float terrainX;
    public float terrainY;
    public float terrainZ;

    TerrainData tData;
    //increasing the Hill frequency will bring the hills closer together.
    public float HillFrequency = 10.0f;

	// Use this for initialization
	void Start () {
        tData = GetComponent<Terrain>().terrainData;
        // The size is set before heights are written, because heights are stored relative to
        // size.y.
        tData.size = new Vector3(terrainX, terrainY, terrainZ);
        
        if (GetComponent<Terrain>())
        {
            //using this to generate random terrain
            GenerateHeights(GetComponent<Terrain>(), HillFrequency);
        }
	}

    public void OnEnable()
    {
        // OnEnable runs before Start, so a fresh random field is generated twice on load and the
        // second one is kept.
        GenerateHeights(GetComponent<Terrain>(), HillFrequency);
    }
	
    public void GenerateHeights(Terrain terrain, float tileSize)
    {
        float heightDifference= HighestHillHeight - LowestHillHeight;
        // SetHeights takes values in 0..1. Here both terms divide by the heightmap resolution:
        // with 513, Low 10 and High 60, scaleFactor is 50/513, about 0.097, and heightOffset is
        // about 0.039.
        float scaleFactor = heightDifference / (terrain.terrainData.heightmapHeight / 2.0f) * 0.5f;

        float heightOffset = LowestHillHeight / (terrain.terrainData.heightmapHeight / 2.0f); 

        //Perlin noise scaled by a random factor per point.
        float[,] heights = new float[terrain.terrainData.heightmapWidth, terrain.terrainData.heightmapHeight]; 
        for (int xAxis = 0; xAxis < terrain.terrainData.heightmapWidth; xAxis++)
        {
            for(int zAxis = 0; zAxis < terrain.terrainData.heightmapHeight; zAxis++)
            {
                // Noise is sampled across tileSize units over the grid, so a larger value gives
                // closer hills. Each point is also scaled by a random 0.75 to 1.
                heights[xAxis, zAxis] = heightOffset + Mathf.PerlinNoise((float)xAxis / terrain.terrainData.heightmapWidth * tileSize, (float)zAxis / terrain.terrainData.heightmapHeight * tileSize)
                    * scaleFactor * Random.Range(0.75f, 1.0f);
            }
        }

        terrain.terrainData.SetHeights(0, 0, heights);
    }
    
}
