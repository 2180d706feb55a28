using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PausePanelView : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Resume()
    {
        Time.timeScale = 1f;
        gameObject.SetActive(false);
    }
    public void Menu()
    {
        // timeScale persists across scene loads, so reset it from Pause's 0 before leaving.
        Time.timeScale = 1f;
        SceneManager.LoadScene("StartScene");
    }
}
