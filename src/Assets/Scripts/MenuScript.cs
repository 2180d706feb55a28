/*
 * Start menu: Play loads scene 2 and may trigger an external ad call, and Exit quits the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuScript : MonoBehaviour
{
    public Image fillImg1;
    public Image fillImg2;
    public Sprite filledImg1;
    public Sprite filledImg2;

    public Text currentLevel;
    public Text nextLevel;

    private void Start()
    {
        // Every saved preference is cleared first, so CurrentLevel reads as 0 and the labels
        // always show 1 and 2.
        PlayerPrefs.DeleteAll();
        fillImg1.sprite = filledImg1;
        int lvl = PlayerPrefs.GetInt("CurrentLevel", 0) + 1;
        currentLevel.text = lvl.ToString();
        nextLevel.text = (lvl + 1).ToString();
    }

    public void Play()
    {
        fillImg2.sprite = filledImg2;
        SceneManager.LoadScene("2");

        if (ExternalAndroidController.Inter.G_gameType == ExternalAndroidController.GameType.GUANGGAOBAO)
        {
            ExternalAndroidController.Inter.ObAd();
        }
            
    }
    public void Exit()
    {
        Application.Quit();
    }
}
