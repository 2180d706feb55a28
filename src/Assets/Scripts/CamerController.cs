using UnityEngine;

public class CamerController : MonoBehaviour
{
    public Transform player;
    public Vector3 offSet;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Chases player plus offSet at most 50 units per second.
        transform.position = Vector3.MoveTowards(transform.position, player.position + offSet,50 * Time.deltaTime);
    }
}
