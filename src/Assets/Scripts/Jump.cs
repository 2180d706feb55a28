using UnityEngine;
using UnityEngine.SceneManagement;

public class Jump : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Waits one second of scaled time, then loads build index 1.
        Invoke("JumpScene", 1);
    }

    // Update is called once per frame
    void Update()
    {

    }
    void JumpScene()
    {
        SceneManager.LoadScene(1);
    }
}
