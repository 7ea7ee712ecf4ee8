/*
 * Runs the main menu: Start restores normal time, calls playMusic(-1), hides the "removeAds"
 * object when the saved "removeAd" flag is 1, and starts playBackToBackMusic every 4 seconds.
 * Buttons load scene 2, quit, or toggle the settings panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class mainMenuScript : MonoBehaviour
{

    public GameObject settingOptions;
    public GameObject hint;
    void Start()
    {
        Time.timeScale = 1;
        AudioScript.instanceOfAudioScript.playMusic(-1);
        if (PlayerPrefs.GetInt("removeAd") == 1)
        {
            // GameObject.Find returns only active objects, so this needs an active object named
            // "removeAds" in the scene.
            GameObject.Find("removeAds").SetActive(false);
        }
        settingOptions.SetActive(false);
        hint.SetActive(false);
        InvokeRepeating("playBackToBackMusic", 0, 4f);
    }

    public bool unityAdsOnce;
    void Update()
    {

        // unityAdsOnce makes this log run once, on the first frame in build index 0.
        if (!unityAdsOnce)
        {
            if (SceneManager.GetActiveScene().buildIndex == 0)
            {
                unityAdsOnce = true;
                Debug.Log("Ads");
            }
        }
    }

    public void showHint()
    {
        hint.SetActive(true);
        // The hint is shown just before scene 2 loads in its place.
        Application.LoadLevel(2);
    }

    public void PlayGame()
    {
        Application.LoadLevel(2);
    }

    public void quit()
    {
        Application.Quit();
    }

    public void share()
    {
    }

    public void more()
    {
    }
    public void like()
    {
    }
    public void settings()
    {
        settingOptions.SetActive(!settingOptions.activeSelf);
    }




    public int musicVal = 2;
    /// <summary>
    /// Cycles through 2, 3 and 4: after 4 plays musicVal becomes 5, and the next call resets it to
    /// 2.
    /// </summary>
    public void playBackToBackMusic()
    {

        if (musicVal > 4)
        {
            musicVal = 2;
        }
        AudioScript.instanceOfAudioScript.playMusic(musicVal);
        musicVal++;


    }
}
