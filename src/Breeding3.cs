/*
 * Opens a breed prompt while the player is within 15 units. On confirmation it resets the listed
 * animals and checks the saved lion level against LevelOfLioness and against the energy, hunger
 * and thirst sliders. It then either shows a timed rejection message or runs CheckEdge, which
 * fades in the camera's EdgeDetection effect, shows the heart and BabyLion3, saves "Breeding3" and
 * raises "leveloflion" by 2. Start reads "Breeding3" back so BabyLion3 reappears in later
 * sessions. The shared time field is the fade's progress and is zeroed before each run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Breeding3 : MonoBehaviour
{

    public Transform player;
    public float distance;
    /// <summary>
    /// True from entering range until the distance exceeds 15, which keeps the prompt and the sound
    /// from retriggering every frame.
    /// </summary>
    public bool distaceblocker;
    public bool soundPlayed;

    public GameObject BreedOption3;
    public GameObject heart;
    public GameObject level20Required;
    public GameObject level30Required;
    public GameObject BabyLion1;
    public GameObject BabyLion2;
    public GameObject BabyLion3;
    public GameObject sorryForEnergy;
    public GameObject sorryForHunger;
    public GameObject sorryForThirst;
    public float time;
    /// <summary>
    /// Only 20 and 30 have rejection messages; a failing check at any other level gives no
    /// feedback.
    /// </summary>
    public int LevelOfLioness;

    /// <summary>
    /// OkBreedButton calls GetBackToPosition on each entry, so each one needs a HarmfullAnimals
    /// component.
    /// </summary>
    public GameObject[] animals;
    // Start is called before the first frame update
    void Start()
    {
        Camera.main.GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>().enabled = false;
        BreedOption3.SetActive(false);
        time = 0;
        heart.SetActive(false);
        level20Required.SetActive(false);
        level30Required.SetActive(false);
        sorryForEnergy.SetActive(false);
        sorryForHunger.SetActive(false);
        sorryForThirst.SetActive(false);
        // A missing key reads as 0, so BabyLion3 stays hidden until CheckEdge has stored 1.
        if (PlayerPrefs.GetInt("Breeding3") == 1)
        {
            BabyLion3.SetActive(true);
        }
        else
        {
            BabyLion3.SetActive(false);
        }

    }

    // Update is called once per frame
    void Update()
    {
        distance = Vector3.Distance(transform.position, player.transform.position);

        // The test distance >= 0 holds for any Vector3.Distance result, so entry depends on the 15
        // limit and the blocker; at exactly 15 nothing changes.
        if (distance < 15f && distance >= 0 && !distaceblocker)
        {


            if (!soundPlayed)
            {
                soundPlayed = true;
                AudioScript.instanceOfAudioScript.playMusic(9);
            }
            distaceblocker = true;

            BreedOption3.SetActive(true);
        }

        if (distance > 15f)
        {
            BreedOption3.SetActive(false);
            soundPlayed = false;

            distaceblocker = false;
        }

    }

    IEnumerator CheckEdge()
    {



        // time grows by deltaTime * 0.5, so edgesOnly goes from 0 to 1 over about 2 seconds and
        // stalls while Time.timeScale is 0.
        while (time < 1)
        {
            Debug.Log("CheckEdge");
            Camera.main.GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>().enabled = true;
            Camera.main.GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>().edgesOnly = Mathf.Lerp(0f, 1f, time);
            time += Time.deltaTime * 0.5f;
            yield return null;
        }
        time = 0;


        heart.SetActive(true);
        AudioScript.instanceOfAudioScript.playMusic(1);
        // Saved before the 5 second wait, so the baby is recorded even if play stops during the
        // wait.
        PlayerPrefs.SetInt("Breeding3", 1);
        BabyLion3.SetActive(true);
        yield return new WaitForSeconds(5f);
        heart.SetActive(false);
        soundPlayed = false;

        // Runs after the wait; a saved level of 15 becomes 17.
        PlayerPrefs.SetInt("leveloflion", PlayerPrefs.GetInt("leveloflion") + 2);
        Camera.main.GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>().edgesOnly = 0f;
        Camera.main.GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>().enabled = false;

    }

    public void OkBreedButton()
    {
        Debug.Log("OkBreedButton");
        time = 0;
        BreedOption3.SetActive(false);

        // Animals are reset first, so they go home whatever the outcome of the checks.
        for (int i = 0; i < animals.Length; i++)
        {
            animals[i].GetComponent<HarmfullAnimals>().GetBackToPosition();
        }
        if (GettinfRequirements() >= LevelOfLioness)
        {
            // The else-if chain reports only the first low slider, in the order energy, hunger,
            // thirst; values at or below 5 fail.
            if (PlayerScript.instanceOfPlayerScript.energySlider.value <= 5)
            {
                sorryForEnergy.SetActive(true);
                StartCoroutine(waitForAppititeRejection());
            }

            else if (PlayerScript.instanceOfPlayerScript.eatSlider.value <= 5)
            {
                sorryForHunger.SetActive(true);
                StartCoroutine(waitForAppititeRejection());
            }
            else if (PlayerScript.instanceOfPlayerScript.waterSlider.value <= 5)
            {
                sorryForThirst.SetActive(true);
                StartCoroutine(waitForAppititeRejection());
            }
            else
            {
                StartCoroutine(CheckEdge());
            }
            
        }
        else
        {
            if (LevelOfLioness == 20)
            {
                level20Required.SetActive(true);
                StartCoroutine(waitForRejection());
            }
            if (LevelOfLioness == 30)
            {
                level30Required.SetActive(true);
                StartCoroutine(waitForRejection());
            }

        }

    }

    IEnumerator waitForRejection()
    {
        yield return new WaitForSeconds(3f);
        // Both messages are tested, and each one still shown after 3 seconds is switched off.
        if (level20Required.activeSelf)
        {
            level20Required.SetActive(!level20Required.activeSelf);
        }
        if (level30Required.activeSelf)
        {
            level30Required.SetActive(!level30Required.activeSelf);
        }
    }

    public int GettinfRequirements()
    {

        // As in Breeding and Breeding2, a low level is rewritten to 10, so a level 20 lioness still
        // rejects.
        if (PlayerPrefs.GetInt("leveloflion") <= 10)
        {

            PlayerPrefs.SetInt("leveloflion", 10);
            PlayerPrefs.SetInt("FirstBreeding", 1);

            return PlayerPrefs.GetInt("leveloflion");
        }
        else
        {
            return PlayerPrefs.GetInt("leveloflion");
        }

    }


    /// <summary>
    /// Hides each appetite message still shown after 2 seconds.
    /// </summary>
    IEnumerator waitForAppititeRejection()
    {
        yield return new WaitForSeconds(2f);

        if (sorryForEnergy.activeSelf)
        {
            sorryForEnergy.SetActive(!sorryForEnergy.activeSelf);
        }
        if (sorryForHunger.activeSelf)
        {
            sorryForHunger.SetActive(!sorryForHunger.activeSelf);
        }
        if (sorryForThirst.activeSelf)
        {
            sorryForThirst.SetActive(!sorryForThirst.activeSelf);
        }



    }
}
