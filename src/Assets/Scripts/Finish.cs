/*
 * Counts laps when a racer enters this trigger. From the third lap on, it records the racer's name
 * in the first empty winner slot of GameManager. The first finisher is passed to
 * SettingWinnerPlayer and later ones to SettingRemainingPlayer, both of which stop the racer's
 * controller.
 */
using UnityEngine;

public class Finish : MonoBehaviour
{
    GameManager gmScript;
    // Start is called before the first frame update
    void Start()
    {
        gmScript = FindObjectOfType<GameManager>();
    }

    void OnTriggerEnter(Collider other)
    {
        CountingLaps(other);
    }

    void CountingLaps(Collider other)
    {

        if (other.tag.Contains("Player"))
        {
            other.GetComponent<PlayerController>().lapsCount++;
            Checklaps(other.GetComponent<PlayerController>().lapsCount,other);
        }
        if (other.tag.Contains("AIEnemy"))
        {
            other.GetComponent<AIController>().lapsCount++;
            Checklaps(other.GetComponent<AIController>().lapsCount, other);
        }
    }

    void Checklaps(int laps, Collider other)
    {
        // Example: the third entry raises lapsCount to 3, which passes this check; a Player-tagged
        // finisher also sets gameOver.
        if (laps >= 3)
        {
        
            if (other.tag.Contains("Player"))
            {
                gmScript.gameOver = true;
            }  
            // Slots fill strictly in order, so the name lands in whichever of first to fourth is
            // still empty.
            if (gmScript.firstWinner == "")
            {
                gmScript.firstWinner = other.name;
                gmScript.SettingWinnerPlayer(other);
            }
            else if (gmScript.secondWinner == "")
            {
                gmScript.secondWinner = other.name;
                gmScript.SettingRemainingPlayer(other);
            }
            else if (gmScript.thirdWinner == "")
            {
                gmScript.thirdWinner = other.name;
                gmScript.SettingRemainingPlayer(other);
            }
            else if (gmScript.fourthWinner == "")
            {
                gmScript.fourthWinner = other.name;
                gmScript.SettingRemainingPlayer(other);
            }
        }
    }
}
