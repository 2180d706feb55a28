using UnityEngine;

public class StartPlayAd : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Requests one ad each time an object with this script starts.
        ExternalAndroidController.Inter.ObAd();
    }
}
