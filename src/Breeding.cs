/*
 * Drives a breeding spot: Update watches the player's distance to show or hide the breed prompt,
 * and the public OkBreedButton checks the stored lion level and the player's energy, food and
 * water before starting CheckEdge. CheckEdge fades the camera's EdgeDetection effect in, then
 * shows the heart, plays the love sound, saves the baby-lion flag and raises the stored level by
 * two. Progress lives in the PlayerPrefs keys Breeding1 and leveloflion, so the baby lion
 * reappears on later loads. Rejection messages are hidden again by two timed coroutines.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;

public class Breeding : MonoBehaviour {

	public Transform player;

	public float distance;

	public bool distaceblocker;

	public bool soundPlayed;

	public GameObject BreedOption1;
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
	/// Shared fade progress from 0 to 1, reset by OkBreedButton before the fade and by CheckEdge
	/// after it.
	/// </summary>
	public float time;

	public int LevelOfLioness;
	public GameObject [] animals;

	// Use this for initialization
	void Start ()
	{
		Camera.main.GetComponent<EdgeDetection> ().enabled = false;
		BreedOption1.SetActive (false);
		time = 0f;
		heart.SetActive (false);
		level20Required.SetActive(false);
		level30Required.SetActive(false);
		sorryForEnergy.SetActive (false);
		sorryForHunger.SetActive (false);
		sorryForThirst.SetActive(false);
		if(PlayerPrefs.GetInt("Breeding1")==1)
		{
			BabyLion1.SetActive (true);
		} 
		else
		{
			BabyLion1.SetActive (false);
		}

	}
	
	// Update is called once per frame
	void Update ()
	{
		// Recomputed every frame. Below 15 units the prompt opens once per approach, with
		// distaceblocker stopping repeats, and sound code 9 plays; above 15 all three flags reset.
		// At exactly 15 neither branch runs, so the current state is kept.
		distance = Vector3.Distance (transform.position, player.transform.position);
		if (distance < 15 && distance >=0 && distaceblocker == false) 
		{
			if (soundPlayed == false) {
				soundPlayed = true;
				AudioScript.instanceOfAudioScript.playMusic (9);
			} 
			distaceblocker = true;
			BreedOption1.SetActive (true);
		}
		if (distance > 15) {
			BreedOption1.SetActive (false);
			soundPlayed = false;
			distaceblocker = false;
		}

	}

	IEnumerator CheckEdge()
	{
		// time grows by half the frame time, so the fade lasts about two seconds: at 60 fps each
		// frame adds about 0.0083, and the loop ends after about 120 frames.
		while (time < 1f) 
		{
			Debug.Log ("CheckEdge");

			Camera.main.GetComponent<EdgeDetection> ().enabled = true;

			Camera.main.GetComponent<EdgeDetection> ().edgesOnly=Mathf.Lerp(0,1,time);

			time = time + Time.deltaTime * 0.5f;

			yield return null;
		}

		// Reset so a later breeding starts its fade from zero.
		time = 0f;
		heart.SetActive (true);
		AudioScript.instanceOfAudioScript.playMusic (1);
		PlayerPrefs.SetInt("Breeding1",1);
		BabyLion1.SetActive (true);
		yield return new WaitForSeconds (5);
		heart.SetActive (false);
		soundPlayed = false;
		// Adds two levels per breeding, so a lioness needing 20 is reached from the starting 10
		// after five breedings.
		PlayerPrefs.SetInt ("leveloflion", PlayerPrefs.GetInt ("leveloflion") + 2);
		// Clears the effect so the camera renders normally until the next breeding.
		Camera.main.GetComponent<EdgeDetection> ().edgesOnly = 0;
		Camera.main.GetComponent<EdgeDetection> ().enabled = false;
	}

	public void OkBreedButton()
	{
		Debug.Log ("OkBreedButton");
		time = 0f;
		BreedOption1.SetActive (false);
		// Resets every animal; each of them needs a HarmfullAnimals component.
		for (int i = 0; i < animals.Length; i++) 
		{
			animals [i].GetComponent<HarmfullAnimals> ().GetBackToPosition ();
		}
		// The level check comes first, then energy, hunger and thirst in that order, each failing
		// at 5 or below; only the first failing need shows its message.
		if (GettinfRequirements() >= LevelOfLioness) 
		{

			if (PlayerScript.instanceOfPlayerScript.energySlider.value <= 5) 
			{
				sorryForEnergy.SetActive (true);
				StartCoroutine (waitForAppititeRejection ());
			} 
			else if (PlayerScript.instanceOfPlayerScript.eatSlider.value <= 5) 
			{
				sorryForHunger.SetActive (true);
				StartCoroutine (waitForAppititeRejection ());
			}
			else if (PlayerScript.instanceOfPlayerScript.waterSlider.value <= 5) 
			{
				sorryForThirst.SetActive (true);
				StartCoroutine (waitForAppititeRejection ());
			}
			else 
			{
				StartCoroutine (CheckEdge ());
			}
		} 
		else 
		{
			// Only required levels 20 and 30 have a message; any other required level fails
			// without visible feedback.
			if (LevelOfLioness == 20) 
			{
				level20Required.SetActive (true);
				StartCoroutine (waitForRejection ());

			}
			if (LevelOfLioness == 30) 
			{
				level30Required.SetActive (true);
				StartCoroutine (waitForRejection ());
			}
		}
	}

	IEnumerator waitForRejection()
	{
		// After three seconds hides whichever level message is active; SetActive with the negated
		// activeSelf of an active object turns it off.
		yield return new WaitForSeconds (3);
		if(level20Required.activeSelf==true)
		{
			level20Required.SetActive (!level20Required.activeSelf);
		}
		if(level30Required.activeSelf==true)
		{ 
			level30Required.SetActive (!level30Required.activeSelf);
		}

	}

	public int GettinfRequirements()
	{
		// Raises any stored level of 10 or less to 10 and sets FirstBreeding, so a new save, where
		// GetInt returns 0 for the missing key, starts at 10. Example: stored 4 becomes 10 and 10
		// is returned; stored 14 is returned unchanged.
		if (PlayerPrefs.GetInt ("leveloflion") <= 10) 
		{
			PlayerPrefs.SetInt ("leveloflion", 10);
			PlayerPrefs.SetInt ("FirstBreeding", 1);
			return PlayerPrefs.GetInt ("leveloflion");
		} 
		else 
		{
			return PlayerPrefs.GetInt ("leveloflion");
		}
	}

	IEnumerator waitForAppititeRejection()
	{
		yield return new WaitForSeconds (2);
		if(sorryForEnergy.activeSelf==true)
		{
			sorryForEnergy.SetActive (!sorryForEnergy.activeSelf);
		}
		if(sorryForHunger.activeSelf==true)
		{ 
			sorryForHunger.SetActive (!sorryForHunger.activeSelf);
		}
		if(sorryForThirst.activeSelf==true)
		{ 
			sorryForThirst.SetActive (!sorryForThirst.activeSelf);
		}

	}
}
