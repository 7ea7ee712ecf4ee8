/*
 * Keeps the in-game UI state: a static instance, a group of panels of which SetUIPanel shows one,
 * and the pause, minimap and hint panels. The minimap toggle and pause freeze play by setting
 * Time.timeScale to 0, and resume and Start set it back to 1. Update writes the saved
 * "leveloflion" value to lionValue each frame. Several handlers also call
 * ExternalAndroidController.Inter.ObAd with a string before changing panels or loading scenes.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasHandler : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, not Awake, so code that runs before this Start cannot reach this instance
    /// through it.
    /// </summary>
    public static CanvasHandler instanceOfCanvasHandler;

    public GameObject minimapCamera;
    public GameObject pausePanel;
    public GameObject hintPanel;

    public GameObject[] uiPanels;

    public Text lionValue;
    public int pauseCount;

    void Awake()
    {
        ExternalAndroidController.Inter.Init();
        Debug.Log("广告初始化");
    }

    // Start is called before the first frame update
    void Start()
    {
        
        Time.timeScale = 1;
        StaticVariables.isAlive = true;
        instanceOfCanvasHandler = this;
       
        pausePanel.SetActive(false);

        // Flips the minimap camera from its scene state without touching timeScale, then panel 0
        // is shown.
        minimapCamera.SetActive(!minimapCamera.activeSelf);
        SetUIPanel(0);

        hintPanel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        lionValue.text = "" + PlayerPrefs.GetInt("leveloflion");

    }


    /// <summary>
    /// When the toggle turns the minimap on, panel 1 is shown and time stops; when it turns it off,
    /// panel 0 is shown and time runs again.
    /// </summary>
    public void miniMap()
    {
        minimapCamera.SetActive(!minimapCamera.activeSelf);
        if (minimapCamera.activeSelf) {
            SetUIPanel(1);
            Time.timeScale = 0f;
        }
        else{
            SetUIPanel(0);
            Time.timeScale = 1f;
        }
    }
     /// <summary>
     /// Activates only the panel at the given index; an index outside the array, such as -1, leaves
     /// every panel inactive.
     /// </summary>
     public   void SetUIPanel(int value)
        {
            for (int i = 0; i < uiPanels.Length; i++)
            {
                if (i == value)
                {
                    uiPanels[i].SetActive(true);
                   
                }
                else
                {
                    uiPanels[i].SetActive(false);

                }

            }

        }
    public void pause()
    {
        ExternalAndroidController.Inter.ObAd("yuansheng");
        Debug.Log("展示原生插屏广告");           //原生插屏
        ExternalAndroidController.Inter.ObAd("Banner");
        Debug.Log("Banner广告Banner");
        Time.timeScale = 0f;
        pausePanel.SetActive(true);
        // Counts pause presses; nothing in this class resets it apart from a scene reload.
        pauseCount++;
    }

    public void resume()
    {
        ExternalAndroidController.Inter.ObAd("bannerClose");
        Debug.Log("隐藏Banner广告Banner");
        
        Time.timeScale = 1f;
        pausePanel.SetActive(false);
    }

    public void restart()
    {
        ExternalAndroidController.Inter.ObAd("bannerClose");
        Debug.Log("隐藏Banner广告Banner");
        // Reloads the current scene; the new Start sets Time.timeScale back to 1, so the pause is
        // lifted.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void MainMenu()
    {
        ExternalAndroidController.Inter.ObAd("bannerClose");
        Debug.Log("隐藏Banner广告Banner");
        Application.LoadLevel(0);
    }

    public void ShowHint()
    {
        ExternalAndroidController.Inter.ObAd("yuansheng");
        Debug.Log("展示原生插屏广告");           //原生插屏
       
        hintPanel.SetActive(true);
    }

    public void CloseShowHint()
    {

        hintPanel.SetActive(false);
    }
}
