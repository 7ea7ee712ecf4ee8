/*
 * Shows a breed prompt while the player is within 15 units, and when that prompt is confirmed
 * checks the saved lion level and three player sliders before playing the breeding sequence.
 * Update opens and closes BreedOption2 by distance. OkBreedButton, the confirm handler, resets
 * every listed animal and then either starts a timed rejection message or starts CheckEdge.
 * CheckEdge fades in the main camera's EdgeDetection effect, shows the heart and BabyLion2, saves
 * the "Breeding2" flag and adds 2 to "leveloflion". Start reads that flag back, so BabyLion2 stays
 * visible once breeding has succeeded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Breeding2 : MonoBehaviour {

    public Transform player;
    public float distance;
    /// <summary>
    /// Set on entering range so the prompt and the sound fire once per approach, and cleared only
    /// once the distance goes above 15.
    /// </summary>
    public bool distaceblocker;
    public bool soundPlayed;

    public GameObject BreedOption2;
    public GameObject heart;
    public GameObject level20Required;
    public GameObject level30Required;
    public GameObject BabyLion1;
    public GameObject BabyLion2;
    public GameObject BabyLion3;
    public GameObject sorryForEnergy;
    public GameObject sorryForHunger;
    public GameObject sorryForThirst;
    /// <summary>
    /// Fade progress from 0 to 1 for CheckEdge; Start, OkBreedButton and the end of the fade set it
    /// back to 0.
    /// </summary>
    public float time;
    /// <summary>
    /// Saved level needed to breed; rejection text exists only for 20 and 30, so a failed check at
    /// any other value shows nothing.
    /// </summary>
    public int LevelOfLioness;

    /// <summary>
    /// Every element needs a HarmfullAnimals component, because OkBreedButton calls
    /// GetBackToPosition on each one.
    /// </summary>
    public GameObject[] animals;
    // Start is called before the first frame update
    void Start()
    {
        // Needs a main camera that carries the EdgeDetection image effect; the effect starts off
        // and only CheckEdge turns it on.
        Camera.main.GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>().enabled = false;
        BreedOption2.SetActive(false);
        time = 0;
        heart.SetActive(false);
        level20Required.SetActive(false);
        level30Required.SetActive(false);
        sorryForEnergy.SetActive(false);
        sorryForHunger.SetActive(false);
        sorryForThirst.SetActive(false);
        // GetInt returns 0 for a missing key, so a new save hides BabyLion2.
        if (PlayerPrefs.GetInt("Breeding2") == 1)
        {
            BabyLion2.SetActive(true);
        }
        else
        {
            BabyLion2.SetActive(false);
        }
       
    }

    // Update is called once per frame
    void Update()
    {
         distance = Vector3.Distance(transform.position, player.transform.position);

        // At exactly 15 neither this branch nor the next one runs, so the prompt keeps its current
        // state.
        if (distance < 15f && distance >=0 && !distaceblocker)
        {
            
            
            if (!soundPlayed)
            {
                soundPlayed = true;
                AudioScript.instanceOfAudioScript.playMusic(9);
            }
            distaceblocker = true;
            
            BreedOption2.SetActive(true);
        }

        if (distance > 15f)
        {
            BreedOption2.SetActive(false);
            soundPlayed = false;
           
            distaceblocker = false;
        }

    }

    IEnumerator CheckEdge ()
    {

      

        // Each frame adds half of deltaTime, so the fade takes about 2 seconds; at 60 fps a frame
        // adds about 0.0083. While Time.timeScale is 0, deltaTime is 0 and the loop makes no
        // progress.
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
        // The flag is saved before the 5 second wait, so the baby is kept even if play stops
        // during that wait.
        PlayerPrefs.SetInt("Breeding2",1);
        BabyLion2.SetActive(true);
        yield return new WaitForSeconds(5f);
        heart.SetActive(false);
        soundPlayed = false;
     // The level gain comes only after the wait; for example, a saved 10 becomes 12.
     PlayerPrefs.SetInt("leveloflion", PlayerPrefs.GetInt("leveloflion") + 2);

        Camera.main.GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>().edgesOnly = 0f;
        Camera.main.GetComponent<UnityStandardAssets.ImageEffects.EdgeDetection>().enabled = false;


    }

    public void OkBreedButton()
    {
        Debug.Log("OkBreedButton");
        time = 0;
        BreedOption2.SetActive(false);
       
        // The animals are reset before the requirement check, so they return to their start points
        // whether or not breeding goes ahead.
        for (int i = 0; i < animals.Length; i++)
        {
             animals[i].GetComponent<HarmfullAnimals>().GetBackToPosition();
        }
        // GettinfRequirements raises a low saved level to 10 before this comparison, so a new
        // player still fails a level 20 check.
        if (GettinfRequirements() >= LevelOfLioness)
        {
           // Energy is checked first, then hunger, then thirst, and only the first failure shows a
           // message; a value of exactly 5 fails and 5.1 passes.
           if(PlayerScript.instanceOfPlayerScript.energySlider.value <= 5)
            {
                sorryForEnergy.SetActive(true);
                StartCoroutine(waitForAppititeRejection());
            }

            else if (PlayerScript.instanceOfPlayerScript.eatSlider.value <= 5)
            {
                sorryForHunger.SetActive(true);
                StartCoroutine(waitForAppititeRejection());
            }
            else if ( PlayerScript.instanceOfPlayerScript.waterSlider.value <= 5)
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

    IEnumerator waitForRejection ()
    {
        yield return new WaitForSeconds(3f);
        // Inside this check, SetActive(!activeSelf) amounts to SetActive(false), which hides
        // whichever level message is still shown after 3 seconds.
        if (level20Required.activeSelf)
        {
            level20Required.SetActive(!level20Required.activeSelf);
        }
        if (level30Required.activeSelf)
        {
            level30Required.SetActive(!level30Required.activeSelf);
        }
    }

    /// <summary>
    /// Returns the saved lion level, never below 10, and writes PlayerPrefs on every call that
    /// finds a low level.
    /// </summary>
    public int GettinfRequirements ()
    {
   
            // A saved level of 10 or less, including the default 0 when the key is absent, is
            // rewritten to 10 and FirstBreeding is flagged.
            if (PlayerPrefs.GetInt("leveloflion")  <= 10)
        {
            
            PlayerPrefs.SetInt("leveloflion",10);
            PlayerPrefs.SetInt("FirstBreeding", 1);

            return PlayerPrefs.GetInt("leveloflion");
        }
        else
        {
            return PlayerPrefs.GetInt("leveloflion");
        }
            
        }

    IEnumerator waitForAppititeRejection ()
    {
        yield return new WaitForSeconds(2f);
        
            // After 2 seconds, hides any appetite message that is still shown.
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
