/*
 * When a racer enters this trigger, the trigger becomes that racer's current checkpoint and its
 * checkpoint count rises by one; AIController sums this count into its ranking distance.
 */
using UnityEngine;

public class CheckPoints : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag.Contains("Player"))
        {
            other.GetComponent<PlayerController>().checkPointTransform = this.transform;
            other.GetComponent<PlayerController>().checkPoints++;

        }
        if (other.tag.Contains("AIEnemy"))
        {
            other.GetComponent<AIController>().checkPointTransform = this.transform;
            other.GetComponent<AIController>().checkPoints++;
        }
    }
}
