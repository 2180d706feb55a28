/*
 * Menu button handler that loads the scene at build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EndSceneView: MonoBehaviour
{
    public void MenuClick()
    {
        SceneManager.LoadScene(1);
    }
}
