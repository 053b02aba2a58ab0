/*
 * Plays menu sound effects through one AudioSource on the same GameObject and skips all playback
 * when the user has turned sound effects off. The lazy Instance property reuses a scene instance
 * or creates one.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{
	private static SoundManager mInstance;
	
	public static SoundManager Instance
	{
		get {
			if(mInstance == null)
			{
				// Falls back to a GameObject named after the type, creating it if absent. A
				// created object has no AudioSource, so Awake leaves the source null and playback
				// does nothing.
				mInstance = (SoundManager) FindObjectOfType(typeof(SoundManager));
				if(mInstance == null)
				{
					string name = typeof(SoundManager).ToString();
					GameObject obj = GameObject.Find(name);
					if(obj == null)
					{
						obj = new GameObject();
						obj.name = name;
					}
					mInstance = obj.AddComponent<SoundManager>();
				}
			}
			return mInstance;
		}
	}
	
	public AudioClip SimpleButtonDefaultSound;
	public AudioClip CloseButton;
	public AudioClip ScreenTransition;
	public AudioClip ScreenFadeIn;
	public AudioClip ScreenFadeOut;

	public AudioClip ChallengeSuccess1Star;
	public AudioClip ChallengeSuccess2Star;
	public AudioClip ChallengeSuccess3Star;

	public AudioClip ChallengeFailure;

	public AudioClip Booster0;
	public AudioClip Booster1;
	public AudioClip Booster2;

	private AudioSource MenuSoundAudioSource;
	

	
	void Awake() 
	{	
		MenuSoundAudioSource = GetComponent<AudioSource>();
	}
	
	public void Play(AudioClip clip)
	{
		if (Singleton<GameManager>.Instance.SoundEffectsActivated == false)
		{
			Debug.Log("Menu sounds are muted by user");
			return;
		}

		Debug.Log("Playing...");
		
		// A missing source or clip skips playback with no further message.
		if (MenuSoundAudioSource != null && clip != null)
		{
			Debug.Log("with source and clip : " + clip.name);
			MenuSoundAudioSource.PlayOneShot(clip);
		}
	}

	public void PlayAtVolume(AudioClip clip, float volume)
	{
		if (Singleton<GameManager>.Instance.SoundEffectsActivated == false)
		{
			Debug.Log("Menu sounds are muted by user");
			return;
		}
		
		if (MenuSoundAudioSource != null && clip != null)
		{
			// The source volume is changed only around the PlayOneShot call and then put back, so
			// later Play calls use the earlier volume.
			float defaultVolume = MenuSoundAudioSource.volume;
			MenuSoundAudioSource.volume = volume;

			MenuSoundAudioSource.PlayOneShot(clip);

			MenuSoundAudioSource.volume = defaultVolume;
		}

	}
}
