/*
 * Carries a player along a line once its trigger is entered: it disables the PlayerController and
 * each frame lerps the player toward the end point, stopping within 0.2 units.
 */
using UnityEngine;

public class ZipLine : MonoBehaviour
{
    public Transform endPositionTransfrom;
    public GameObject mover;
    public bool startMoving;
    public float speed;

    void Start()
    {
        startMoving = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (mover)
        {
            if (Vector3.Distance(mover.transform.position, endPositionTransfrom.transform.position) <= 0.2f)
            {
                startMoving = false;
            }
        }

        if (startMoving)
        {
            // Moves a speed times deltaTime fraction of the remaining gap, so motion slows near
            // the end; speed 2 at 0.02 seconds closes 4 percent per frame.
            mover.transform.position = Vector3.Lerp(mover.transform.position, endPositionTransfrom.position, speed * Time.deltaTime);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag.Contains("Player"))
        {
            startMoving = true;
            mover = other.gameObject;
            mover.GetComponent<PlayerController>().enabled = false;
        }
    }
}
