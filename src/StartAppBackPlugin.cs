/*
 * Loads a StartApp ad on start. When Escape, the Android back key, is released and onBackPressed
 * returns false, the app quits.
 */
using UnityEngine;

public class StartAppBackPlugin : MonoBehaviour {
    // Use this for initialization
    void Start()
    {
        StartApp.StartAppWrapper.loadAd();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape) && !StartApp.StartAppWrapper.onBackPressed(gameObject.name))
        {
            exit();
        }
    }

    void exit()
    {
        Application.Quit();
    }

}
