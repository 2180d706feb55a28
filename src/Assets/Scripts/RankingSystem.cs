/*
 * Measures a closed loop through every object tagged Rank: each distance entry is the gap from one
 * object to the next in the returned order, the last wrapping to the first, and totalDistance sums
 * them once at start.
 */
using UnityEngine;

public class RankingSystem : MonoBehaviour
{
    public GameObject[] rankObjects;
    public float[] distance;
    public float totalDistance;
    // Start is called before the first frame update
    void Start()
    {
        rankObjects = GameObject.FindGameObjectsWithTag("Rank");
        // With no tagged objects both arrays are empty and totalDistance stays 0.
        distance = new float[rankObjects.Length];
        DistanceCalculationBetweenRankObjects();
        TotalDistanceBtw();
        
    }

    public void DistanceCalculationBetweenRankObjects()
    {
        for(int i = 0; i < rankObjects.Length; i++)
        {
           if(i < rankObjects.Length-1)
            {
                distance[i] = Vector3.Distance(rankObjects[i].transform.position, rankObjects[i+1].transform.position);
                
            }
            // With three objects, distance[2] runs from object 2 back to object 0.
            if(i == rankObjects.Length - 1)
            {
                distance[i] = Vector3.Distance(rankObjects[i].transform.position, rankObjects[0].transform.position);
            }
        }
    }

    void TotalDistanceBtw()
    {
        for(int i = 0; i < distance.Length; i++)
        {
            totalDistance += distance[i];
        }
    }
}
