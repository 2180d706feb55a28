/*
 * Drives the level-complete screen. Start shows the current and next level numbers from the saved
 * CurrentLevel value, and Update copies GameManager's four winner names into the labels every
 * frame. The buttons go back to StartScene or on to the next level scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelFinish : MonoBehaviour
{
    public Text nameTxt1;
    public Text nameTxt2;
    public Text nameTxt3;
    public Text nameTxt4;

    public Text currentLvl;
    public Text nextLvl;

    public Image currentLvlImg;
    public Image nextLvlImg;
    public Image fillImg;
    public Sprite currentLvlFilledImg;
    public Sprite nextLvlFilledImg;
    public Sprite filledImg;

    private GameManager gmScript;
   
    // Start is called before the first frame update
    void Start()
    {
        gmScript = FindObjectOfType<GameManager>();
        // A stored value of 0, or no stored value, shows level 1 and next level 2.
        int lvl = PlayerPrefs.GetInt("CurrentLevel") + 1;
        currentLvl.text = lvl.ToString();
        nextLvl.text = (lvl + 1).ToString();

        currentLvlImg.sprite = currentLvlFilledImg;
        nextLvlImg.sprite = nextLvlFilledImg;
        fillImg.sprite = filledImg;
    }

    // Update is called once per frame
    void Update()
    {
        GivingRanks();
    }

    public void exit()
    {
        SceneManager.LoadScene("StartScene");
    }
    public void Next()
    {
            // Level scenes are named by number; for example, scene 7 gives 8, which wraps back to
            // 2.
            int nextSceneIndex = int.Parse(SceneManager.GetActiveScene().name);
            nextSceneIndex += 1;
            if(nextSceneIndex > 7)
            {
                nextSceneIndex = 2;
            }
            SceneManager.LoadScene(nextSceneIndex.ToString());
            // Runs after LoadScene is requested, so the saved level counter still advances.
            PlayerPrefs.SetInt("CurrentLevel" ,PlayerPrefs.GetInt("CurrentLevel") + 1);
    }

    public void GivingRanks()
    {
        nameTxt1.text = gmScript.firstWinner;
        nameTxt2.text = gmScript.secondWinner;
        nameTxt3.text = gmScript.thirdWinner;
        nameTxt4.text = gmScript.fourthWinner;
    }
}
