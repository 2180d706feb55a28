/*
 * Draws the Horizontal and Vertical input axis values as two labels, while Start destroys the
 * component's own game object.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogManager : MonoBehaviour
{
    private void Start()
    {
        Destroy(this.gameObject);
    }
    private void Update()
    {
    }
    public GUIStyle Label;
    private void OnGUI()
    {
        GUI.Label(new Rect(100, 100, 200, 80), Input.GetAxis("Horizontal") + "：Horizontal", Label);
        GUI.Label(new Rect(100, 200, 200, 80), Input.GetAxis("Vertical") + "：Vertical", Label);
    }
}
