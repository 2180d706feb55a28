/*
 * Ranks the four racers every frame by their distanceTravalled and handles the end of the race for
 * each racer that Finish reports. players[0] must carry a PlayerController and players[1] to
 * players[3] an AIController, since the ranking reads those components by index. Each ranking pass
 * writes the racers' names into the InGame fields a to d and an integer rank back onto each
 * controller. Finish fills the winner name fields in order, then calls SettingWinnerPlayer for the
 * first finisher or SettingRemainingPlayer for the rest.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    //从外部导入的数据
    public GameObject[] players;

    //统计通关玩家
    public string firstWinner;
    /// <summary>
    /// Finish treats an empty string as an open slot and fills the first to fourth slots in
    /// crossing order.
    /// </summary>
    public string secondWinner;
    public string thirdWinner;
    public string fourthWinner;
    /// <summary>
    /// Set by Finish when a Player-tagged racer completes its laps.
    /// </summary>
    public bool gameOver;

    /// <summary>
    /// Holds the two panels that are switched when a racer wins.
    /// </summary>
    private CanvasScript canvas;

    /// <summary>
    /// Receives the ranked names; its a to d fields feed four on-screen labels.
    /// </summary>
    private InGame ig;

    // Start is called before the first frame update
    private void Awake()
    {
        // Both lookups happen in Awake, so they are ready before the first Update ranks the
        // racers.
        canvas = FindObjectOfType<CanvasScript>();
        instance = this;
        ig = FindObjectOfType<InGame>();
    }

    // Update is called once per frame
    void Update()
    {
        CalCulatingRank();
        
    }
    public void SettingWinnerPlayer(Collider other)
    {
        print("111111111111111111");
        // Finish assigns firstWinner just before calling this, so the check passes for the racer
        // it just recorded.
        if (firstWinner == other.name)
        {
            // Hides the in-race UI and shows the level-complete panel as soon as any racer, player
            // or AI, wins.
            canvas.inGame.SetActive(false);
            canvas.levelCompFail.SetActive(true);
            if (other.tag.Contains("Player"))
            {
                // Turns the winner to face 180 degrees, stops its run effect, plays the Win
                // animation and disables its controller so that its Update no longer moves it.
                other.transform.eulerAngles = new Vector3(0, 180, 0);
                other.GetComponent<PlayerController>().runEffect.gameObject.SetActive(false);
                other.GetComponent<CharacterAnimations>().currentState = CharacterAnimations.AnimationState.Win;
                other.GetComponent<PlayerController>().enabled = false;
            }
            if (other.tag.Contains("AIEnemy"))
            {
                other.transform.eulerAngles = new Vector3(0, 180, 0);
                other.GetComponent<AIController>().runEffect.gameObject.SetActive(false);
                other.GetComponent<CharacterAnimations>().currentState = CharacterAnimations.AnimationState.Win;
                other.GetComponent<AIController>().enabled = false;
            }
        }
    }
    /// <summary>
    /// Same shutdown as for the winner, but without turning the racer and with the Defeated
    /// animation.
    /// </summary>
    public void SettingRemainingPlayer(Collider other)
    {
        if (other.tag.Contains("Player"))
        {
            other.GetComponent<PlayerController>().runEffect.gameObject.SetActive(false);
            other.GetComponent<CharacterAnimations>().currentState = CharacterAnimations.AnimationState.Defeated;
            other.GetComponent<PlayerController>().enabled = false;

        }
        if (other.tag.Contains("AIEnemy"))
        {
            other.GetComponent<AIController>().runEffect.gameObject.SetActive(false);
            other.GetComponent<AIController>().enabled = false;
            other.GetComponent<CharacterAnimations>().currentState = CharacterAnimations.AnimationState.Defeated;
        }
    }

    /// <summary>
    /// Orders the four distances by nested minimum checks. The smallest gets rank 4 and ig.d, the
    /// next smallest rank 3 and ig.c, then rank 2 and ig.b, and the largest rank 1 and ig.a. Each
    /// chosen variable is overwritten with its rank, which takes it out of later comparisons at
    /// that level.
    /// </summary>
    void CalCulatingRank() 
    {
        var total = FindObjectOfType<RankingSystem>().totalDistance;
        // Distances are read fresh from each controller every frame, so the ranks follow the
        // racers continuously.
        float a = players[0].GetComponent<PlayerController>().distanceTravalled;
        float b =  players[1].GetComponent<AIController>().distanceTravalled;
        float c =  players[2].GetComponent<AIController>().distanceTravalled;
        float d =  players[3].GetComponent<AIController>().distanceTravalled;
        

        // Example: a 10, b 30, c 20, d 40. min is a, so a becomes 4. Min(b, c, d) is 20, so c
        // becomes 3. Min(b, d) is 30, so b becomes 2 and d becomes 1. The later checks compare
        // min, now 30, against the overwritten ranks and none match, so ig.a to ig.d get the names
        // of players[3], players[1], players[2] and players[0].
        float min = Mathf.Min(a, b, c, d);
        if (min == a)
        {
            // players[0] is last: it gets rank 4, and its name goes to the bottom text field.
            a = 4;
            ig.d = players[0].name;
            // Ranks the remaining three the same way, with the smallest of them taking rank 3.
            min = Mathf.Min(b, c, d);
            if (min == b)
            {
                b = 3;
                ig.c = players[1].name;
                min = Mathf.Min(c, d);
                if (min == c)
                {
                    c = 2;
                    d = 1;
                    ig.b = players[2].name;
                    ig.a = players[3].name;

                }
                else
                {
                    c = 1 ;
                    d = 2 ;
                    ig.b = players[3].name;
                    ig.a = players[2].name;

                }

            }
            if (min == c)
            {
                c = 3;
                ig.c = players[2].name;
                min = Mathf.Min(b, d);
                if (min == b)
                {
                    b = 2;
                    d = 1;
                    ig.b = players[1].name;
                    ig.a = players[3].name;
                }
                else
                {
                    b = 1 ;
                    d = 2 ;
                    ig.b = players[3].name;
                    ig.a = players[1].name;
                }
            }
            if (min == d)
            {
                d = 3;
                ig.c = players[3].name;
                min = Mathf.Min(b, c);
                if (min == b)
                {
                    b = 2;
                    c = 1;
                    ig.b = players[1].name;
                    ig.a = players[2].name;
                }
                else 
                {
                    b = 1 ;
                    c = 2 ;
                    ig.b = players[2].name;
                    ig.a = players[1].name;
                }
            }

        }
        // Reached when b holds the smallest distance; mirrors the branch above with players[1] in
        // last place.
        if (min == b)
        {
            b = 4;
            ig.d = players[1].name;
            min = Mathf.Min(a, c, d);
            if (min == a)
            {
                a = 3;
                ig.c = players[0].name;
                min = Mathf.Min(c, d);
                if (min == c)
                {
                    c = 2;
                    d = 1;
                    ig.b = players[2].name;
                    ig.a = players[3].name;

                }
                else
                {
                    c = 1;
                    d = 2;
                    ig.b = players[3].name;
                    ig.a = players[2].name;

                }
            }
            if (min == c)
            {
                c = 3;
                ig.c = players[2].name;
                min = Mathf.Min(a, d);
                if (min == a)
                {
                    a = 2;
                    d = 1;
                    ig.b = players[0].name;
                    ig.a = players[3].name;
                }
                else
                {
                    a = 1;
                    d = 2;
                    ig.b = players[3].name;
                    ig.a = players[0].name;
                }
            }
            if (min == d)
            {
                d = 3;
                ig.c = players[3].name;
                min = Mathf.Min(a, c);
                if (min == a)
                {
                    a = 2;
                    c = 1;
                    ig.b = players[0].name;
                    ig.a = players[2].name;
                }
                else
                {
                    a = 1;
                    c = 2;
                    ig.b = players[2].name;
                    ig.a = players[0].name;
                }
            }
        }

        // Same pattern with players[2] in last place.
        if (min == c)
        {
            c = 4;
            ig.d = players[2].name;
            min = Mathf.Min(a, b, d);
            if (min == a)
            {
                a = 3;
                ig.c = players[0].name;
                min = Mathf.Min(b, d);
                if (min == b)
                {
                    b = 2;
                    d = 1;
                    ig.b = players[1].name;
                    ig.a = players[3].name;


                }
                else
                {
                    b = 1;
                    d = 2;
                    ig.b = players[3].name;
                    ig.a = players[1].name;
                }
            }
            if (min == b)
            {
                b = 3;
                ig.c = players[1].name;
                min = Mathf.Min(a, d);
                if (min == a)
                {
                    a = 2;
                    d = 1;
                    ig.b = players[0].name;
                    ig.a = players[3].name;
                }
                else
                {
                    a = 1;
                    d = 2;
                    ig.b = players[3].name;
                    ig.a = players[0].name;
                }
            }
            if (min == d)
            {
                d = 3;
                ig.c = players[3].name;
                min = Mathf.Min(a, b);
                if (min == a)
                {
                    a = 2;
                    b = 1;
                    ig.b = players[0].name;
                    ig.a = players[1].name;
                }
                else
                {
                    a = 1;
                    b = 2;
                    ig.b = players[1].name;
                    ig.a = players[0].name;
                }
            }

        }

        // Same pattern with players[3] in last place.
        if (min == d)
        {
            d = 4;
            ig.d = players[3].name;
            min = Mathf.Min(a, b, c);
            if (min == a)
            {
                a = 3;
                ig.c = players[0].name;
                min = Mathf.Min(b, c);
                if (min == b)
                {
                    b = 2;
                    c = 1;
                    ig.b = players[1].name;
                    ig.a = players[2].name;

                }
                else
                {
                    b = 1;
                    c = 2;
                    ig.b = players[2].name;
                    ig.a = players[1].name;

                }
            }
            if (min == b)
            {
                b = 3;
                ig.c = players[1].name;
                min = Mathf.Min(a, c);
                if (min == a)
                {
                    a = 2;
                    c = 1;
                    ig.b = players[0].name;
                    ig.a = players[2].name;
                }
                else
                {
                    a = 1;
                    c = 2;
                    ig.b = players[2].name;
                    ig.a = players[0].name;
                }
            }
            if (min == c)
            {
                c = 3;
                ig.c = players[2].name;
                min = Mathf.Min(a, b);
                if (min == a)
                {
                    a = 2;
                    b = 1;
                    ig.b = players[0].name;
                    ig.a = players[1].name;
                }
                else
                {
                    a = 1;
                    b = 2;
                    ig.b = players[1].name;
                    ig.a = players[0].name;
                }
            }
        }

        // By here the branches have replaced the distances with ranks, such as a 4, b 2, c 3 and d
        // 1 in the example above; the cast stores each one on its controller.
        players[0].GetComponent<PlayerController>().rank = (int)a;
        players[1].GetComponent<AIController>().rank = (int)b;
        players[2].GetComponent<AIController>().rank = (int)c;
        players[3].GetComponent<AIController>().rank = (int)d;


    }
}
