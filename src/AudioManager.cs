/*
 * Keeps one audio object alive across scene loads and plays music and sound effects from it. The
 * first instance is stored in a static field and kept, and any later copy destroys itself.
 * Background music plays on one AudioSource and effects on another. Volumes are read from
 * GameConstants at Start and again whenever the update methods are called. Callers choose a track
 * or effect by enum value, and each value maps to a clip assigned in the Inspector.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour
{

	public static AudioManager instance;
	public AudioSource bgMusic;
	public AudioSource oneShot;

	[Header("Musics")]
	public AudioClip roomMusic;
	public AudioClip matchThreeMusic;

	[Header("SFX")]
	public AudioClip popUp;
	public AudioClip confirm;
	public AudioClip furnitureClick;
	public AudioClip chooseFurniture;
	public AudioClip fiveMovesLeft;
	public AudioClip buttonSound;
	public AudioClip buyFurniture;
	public AudioClip notEnoughCoinsGems;
	public AudioClip starsSound;

	public enum AllMusics
	{
		ROOM,
		MATCHTHREE
	}

	public enum AllSounds
	{
		POPUP,
		SELECT,
		FURNITURE_CLICK,
		CHOOSE_FURNITURE,
		CONFIRM,
		FIVEMOVESLEFT,
		BUTTON,
		BUYFURNITURE,
		NOTENOUGHCOINSGEMS,
		STARS,
		OTHER
	}

	void Awake()
	{
		// Only the first AudioManager to wake becomes the shared instance and survives scene
		// changes. Any later one destroys its own GameObject, so only one source of music plays.
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	void Start()
	{
		UpdateMusicVolume();
		UpdateSFXVolume();
	}

	void Update()
	{

	}

	/// <summary>
	/// Toggles the music AudioSource component itself rather than pausing or stopping the clip.
	/// </summary>
	public void StartStopMusic(bool start)
	{
		if (start)
		{
			bgMusic.enabled = true;
		}
		else
		{
			bgMusic.enabled = false;
		}
	}

	public void UpdateMusicVolume()
	{
		bgMusic.volume = GameConstants.MusicVolume;
	}

	public void UpdateSFXVolume()
	{
		oneShot.volume = GameConstants.SFXVolume;
	}

	public void PlayMusic(AllMusics music)
	{
		if (music == AllMusics.ROOM)
		{
			// The track restarts only when the clip differs, so asking for the track that is
			// already loaded leaves it playing where it is instead of starting it over.
			if (bgMusic.clip != roomMusic)
			{
				bgMusic.clip = roomMusic;
				bgMusic.Play();
			}
		}
		else if (music == AllMusics.MATCHTHREE)
		{
			if (bgMusic.clip != matchThreeMusic)
			{
				bgMusic.clip = matchThreeMusic;
				bgMusic.Play();
			}
		}
	}

	/// <summary>
	/// All effects go through PlayOneShot on the single oneShot source, so they can overlap and
	/// they share that source's volume.
	/// </summary>
	public void PlayOneShot(AllSounds sound)
	{
		if (sound == AllSounds.POPUP)
		{
			oneShot.PlayOneShot(popUp);
		}
		else if (sound == AllSounds.CONFIRM)
		{
			oneShot.PlayOneShot(confirm);
		}
		else if (sound == AllSounds.CHOOSE_FURNITURE)
		{
			oneShot.PlayOneShot(chooseFurniture);
		}
		else if (sound == AllSounds.FURNITURE_CLICK)
		{
			oneShot.PlayOneShot(furnitureClick);
		}
		else if (sound == AllSounds.FIVEMOVESLEFT)
		{
			oneShot.PlayOneShot(fiveMovesLeft);
		}
		else if (sound == AllSounds.BUTTON)
		{
			oneShot.PlayOneShot(buttonSound);
		}
		else if (sound == AllSounds.BUYFURNITURE)
		{
			oneShot.PlayOneShot(buyFurniture);
		}
		else if (sound == AllSounds.NOTENOUGHCOINSGEMS)
		{
			oneShot.PlayOneShot(notEnoughCoinsGems);
		}
		else if (sound == AllSounds.STARS)
		{
			oneShot.PlayOneShot(starsSound);
		}
	}
}
