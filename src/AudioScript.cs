/*
 * Central sound player: Awake attaches one AudioSource per clip to this object, and other scripts
 * trigger those sources by integer code through playMusic or the two helper methods, reaching the
 * component through the static instance field. The sources belong to this object and live as long
 * as it does.
 */
using UnityEngine;

public class AudioScript : MonoBehaviour {

    /// <summary>
    /// Assigned in Start, which runs after this object's Awake has built every source, so code that
    /// reads it finds the sources ready; it stays null until then, and the last AudioScript to
    /// start overwrites it.
    /// </summary>
    public static AudioScript instanceOfAudioScript;

    public AudioClip bgMusic;

	public AudioClip buttonClick;

	public AudioClip lion;
	public AudioClip elephent;
	public AudioClip fox;
	public AudioClip bear;
	public AudioClip rhino;
	public AudioClip goat;
	public AudioClip wolf;
	public AudioClip love;
	public AudioClip cow;
	public AudioClip pig;
	public AudioClip stag;
	public AudioClip zebra;
	public AudioClip lionWalk;
	public AudioClip lionRun;

	 AudioSource buttonClickSource;

     AudioSource bgMusicAudioSource;
     AudioSource loveSource;

     AudioSource lionSource;
     AudioSource elephentSource;
     AudioSource rhinoSource;
     AudioSource wolfSource;
     AudioSource foxSource;
     AudioSource bearSource;
     AudioSource goatSource;
     AudioSource cowSource;
     AudioSource pigSource;
     AudioSource stagSource;
     AudioSource zebraSource;
     AudioSource lionWalkSource;
     AudioSource lionRunSource;

    void Start()
    {
        instanceOfAudioScript = this;
    }

 

	/// <summary>
	/// Adds a new AudioSource component to this GameObject on each call, so every clip gets its own
	/// source that can play at the same time as the others.
	/// </summary>
	AudioSource getAudioSource(AudioClip clip, bool loop, bool playAwake, float vol)
	{
		AudioSource newAudioSource = gameObject.AddComponent<AudioSource>();
		newAudioSource.clip = clip;
		newAudioSource.loop = loop;
		newAudioSource.playOnAwake = playAwake;
		newAudioSource.volume = vol;
		return newAudioSource;
	}

	void Awake()
    {
		// Only the background source loops and starts on awake; the walk and run footsteps are set
		// to half volume and the rest to full.
		bgMusicAudioSource = getAudioSource(bgMusic, true, true, 0.8f);
		elephentSource = getAudioSource(elephent, false, false, 1f);
		lionSource = getAudioSource(lion, false, false, 1f);
		rhinoSource = getAudioSource(rhino, false, false, 1f);
		wolfSource = getAudioSource(wolf, false, false, 1f);
		foxSource = getAudioSource(fox, false, false, 1f);
		bearSource = getAudioSource(bear, false, false, 1f);
		goatSource = getAudioSource(goat, false, false, 1f);
		cowSource = getAudioSource(cow, false, false, 1f);
		pigSource = getAudioSource(pig, false, false, 1f);
		stagSource = getAudioSource(stag, false, false, 1f);
		zebraSource = getAudioSource(zebra, false, false, 1f);
		lionWalkSource = getAudioSource(lionWalk, false, false, 0.5f);
		lionRunSource = getAudioSource(lionRun, false, false, 0.5f);
		buttonClickSource = getAudioSource(buttonClick, false, false, 1f);
		loveSource = getAudioSource(love, false, false, 1f);
	}
		
	public void playMusic(int soundCode)
	{
		// Codes: -1 starts and -2 stops the background music, 0 is the button click, 1 the love
		// clip, and 2 to 15 the animal and footstep clips; any other code falls to default and
		// does nothing.
		switch(soundCode)
		{
			case 0:
				buttonClickSource.Play();
				break;

			case -1 :
				bgMusicAudioSource.Play();
				break;

			case -2 :
				bgMusicAudioSource.Stop();
				break;

		case 1:
			loveSource.Play();
			break;

		default:
			break;

		case 2:
			
				elephentSource.Play();
				break;


		case 3:
			
				lionSource.Play();
				break;

		case 4:
			
				rhinoSource.Play();
				break;

		case 5:
			
				wolfSource.Play();
				break;

		case 6:
			
				foxSource.Play();
				break;

		case 7:
			
			bearSource.Play();
			break;

		case 8:
			
				goatSource.Play();

				break;

		case 9:
			
				// Code 9 plays the same lion source as code 3; Breeding sends 9 when the player
				// comes near.
				lionSource.Play();

				break;

		case 10:
			
				cowSource.Play();
			
				break;

		case 11:
			
				pigSource.Play();
			
				break;

		case 12:
			
				stagSource.Play();
			
				break;

		case 13:
			
				zebraSource.Play();
			
				break;

		case 14:
			
				lionWalkSource.Play();
			
				break;

		case 15:
			
				lionRunSource.Play();
			
				break;

		}
		
	}

	public void playButtonClickSound()
	{
		buttonClickSource.Play ();
	}

	/// <summary>
	/// Stops only the walk source; a lionRun clip already playing keeps going.
	/// </summary>
	public void stopWalkingSound()
	{
		lionWalkSource.Stop();
	}

}
