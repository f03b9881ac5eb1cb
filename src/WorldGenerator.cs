/*
 * Lays out a height by width grid of chunk prefabs at startup, with columns stepping right and
 * rows stepping downward by 50 units, a fixed start chunk in one cell and a random chunk
 * everywhere else.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldGenerator : MonoBehaviour
{
    [SerializeField] private GameObject[] chunckPrefabs;
    [SerializeField] private GameObject startChunckPrefab;

    [SerializeField] private List<GameObject> chuncks;

    [SerializeField] private int width;
    [SerializeField] private int height;

    [SerializeField] private int centerX;
    [SerializeField] private int centerY;

    private void Start()
    {
        GenerateWorld();
    }

    public void GenerateWorld()
    {
        for (int i = 0; i < height; i++)
        {
            for (int j = 0; j < width; j++)
            {
                // centerX and centerY are 1-based: with both set to 2 the start chunk goes at j 1,
                // i 1, position (50, -50).
                if (i == centerY-1 && j == centerX-1)
                {
                    GameObject go = Instantiate(startChunckPrefab, new Vector3(50*j, -50*i), Quaternion.identity);
                    chuncks.Add(go);
                }
                else
                {
                    // Random.Range with int bounds excludes the upper bound, so any prefab index
                    // can be picked.
                    GameObject go = Instantiate(chunckPrefabs[UnityEngine.Random.Range(0, chunckPrefabs.Length)], new Vector3(50 * j, -50 * i), Quaternion.identity);
                    chuncks.Add(go);
                }
                
            }
        }
    }
}
