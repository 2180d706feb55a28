using UnityEngine;
using UnityEngine.UI;

public class InGame : MonoBehaviour
{
    public Text[] namesTxt;
    public string a;
    public string b;
    public string c;
    public string d;

    public GameObject PauseBtn;
    public GameObject PausePanel;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Copied every frame, so writes to a to d show at once. namesTxt needs four entries.
        namesTxt[0].text = a ;
        namesTxt[1].text = b ;
        namesTxt[2].text = c ;
        namesTxt[3].text = d ;

       
    }

    public void ReRankingThePlayers()
    {

    }

    public void Pause()
    {
        // A zero timeScale halts all deltaTime-driven movement. PausePanelView restores it to 1.
        Time.timeScale = 0;
        PausePanel.SetActive(true);

        ExternalAndroidController.Inter.ObAd();
        
    }
}
