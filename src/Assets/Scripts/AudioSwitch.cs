/*
 * Mute button: each click toggles the global AudioListener volume between 1 and 0 and shows sprite
 * Switch[0] for on or Switch[1] for off.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioSwitch : MonoBehaviour
{
    bool isOnAudio = true;
    public Image ige;
    public Sprite[] Switch;

    public void Start()
    {
        // Falls back to the Image on this object.
        if (!ige)
        {
            ige = this.gameObject.GetComponent<Image>();
        }
        ige.sprite = Switch[0];
    }

    public void OnOpenAudio()
    {
        if (isOnAudio == false)
        {
            ige.sprite = Switch[0];
            AudioListener.volume = 1;
        }
        else
        {
            ige.sprite = Switch[1];
            AudioListener.volume = 0;
        }
        isOnAudio = !isOnAudio;
    }
}
