using UnityEngine;

public class CanvasScript : MonoBehaviour
{
    public static CanvasScript instance;
    public GameObject inGame;
    public GameObject levelCompFail;
    // Start is called before the first frame update
    private void Awake()
    {
        // The last Awake sets instance. Start then shows in-game UI and hides the result panel.
        instance = this;
    }
    void Start()
    {
        inGame.SetActive(true);
        levelCompFail.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
