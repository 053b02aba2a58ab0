using UnityEngine;
using System.Collections;

/// <summary>
/// Sounds of the ride, played through YRSoundManager from its event group eventGroup: the rumble of the
/// breaking wave, louder with its foam and its height and set where the foam is, the spits, the rider's
/// whoosh on a trick or an air, and the landing. Each event's name and options are set in the Inspector
/// (YRSummerSoundEventInfos); an event without clips in the group plays nothing. Kept across scenes,
/// like YRSoundManager, which keeps its two emitters.
/// </summary>
public class YRSummerSound : MonoBehaviour
{
	private static YRSummerSound mInstance;

	private static string WAVE_EMITTER = "summer_wave";
	private static string RIDER_EMITTER = "summer_rider";
	// Bone where the lip lands (YRWaveData), where the rumble comes from.
	private static int IMPACT_BONE = 31;
	// Height (m) from which the foam rumbles at full volume.
	private static float RUMBLE_FULL_HEIGHT = 3f;

	public string eventGroup = "Summer";
	public YRSummerSoundEventInfos waveRumble = new YRSummerSoundEventInfos { name = "wave_rumble", loop = true, randomStart = true };
	public YRSummerSoundEventInfos waveSpit = new YRSummerSoundEventInfos { name = "wave_spit" };
	public YRSummerSoundEventInfos riderTrick = new YRSummerSoundEventInfos { name = "rider_trick" };
	public YRSummerSoundEventInfos riderAir = new YRSummerSoundEventInfos { name = "rider_air" };
	public YRSummerSoundEventInfos riderLand = new YRSummerSoundEventInfos { name = "rider_land" };

	protected YRRiderCtrl __riderCtrl;
	protected YRWaveDisplay __waveDisplay;
	protected AudioSource __waveEmitter;
	protected AudioSource __riderEmitter;
	// The rumble while it plays, with its volume at full foam.
	protected YRPlayingEmitter __rumble;

	public static YRSummerSound Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = (YRSummerSound)FindObjectOfType(typeof(YRSummerSound));

				if (mInstance == null)
				{
					GameObject obj = new GameObject(typeof(YRSummerSound).ToString());
					mInstance = obj.AddComponent<YRSummerSound>();
				}
			}
			return mInstance;
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);

		__waveEmitter = CreateEmitter(WAVE_EMITTER);
		__riderEmitter = CreateEmitter(RIDER_EMITTER);
	}

	protected AudioSource CreateEmitter(string _key)
	{
		GameObject obj = new GameObject(_key);
		obj.transform.parent = transform;
		AudioSource source = obj.AddComponent<AudioSource>();
		source.playOnAwake = false;

		return YRSoundManager.CreateEmitter(_key, source);
	}

	#region Rider

	public void Rider_Init(YRRiderCtrl _riderCtrl, YRCameraCtrl _cameraCtrl)
	{
		__riderCtrl = _riderCtrl;
	}

	public void Rider_LaunchTrick(bool _isAir)
	{
		YRSummerSoundEventInfos infos = _isAir ? riderAir : riderTrick;
		YRSoundManager.PlayEvent(eventGroup, infos.name, RIDER_EMITTER, infos.toHashtable());
	}

	public void Rider_Land()
	{
		YRSoundManager.PlayEvent(eventGroup, riderLand.name, RIDER_EMITTER, riderLand.toHashtable());
	}

	/// <summary>
	/// The rider's sounds come from where the rider is.
	/// </summary>
	public void Rider_Update()
	{
		GameObject rider = __riderCtrl.get3DObject();
		if (rider != null)
			__riderEmitter.transform.position = rider.transform.position;
	}

	public void Rider_Reset()
	{
		__riderEmitter.Stop();
	}

	#endregion

	#region Wave

	public void Wave_Init(YRWaveCtrl _waveCtrl, YRWaveDisplay _waveDisplay)
	{
		__waveDisplay = _waveDisplay;
		Wave_Reset();
	}

	public void Wave_Reset()
	{
		__waveEmitter.Stop();
		__rumble = null;
	}

	/// <summary>
	/// A spit's sound follows it, louder with its power.
	/// </summary>
	public void Wave_Spit(Transform _spitTransform, YRSpit _spit)
	{
		AudioClip clip = YRSoundManager.GetEvent(eventGroup, waveSpit.name);
		if (clip == null)
			return;

		Hashtable parameters = waveSpit.toHashtable();
		parameters["volume"] = waveSpit.volume * _spit.power;
		YRSoundManager.PlayEvent(clip, _spitTransform, parameters);
	}

	/// <summary>
	/// The rumble starts with the first foam; its volume follows the part of the columns in foam and
	/// their height, and it comes from the middle of the foam.
	/// </summary>
	public void Wave_Update(int _nbCols, bool[] _isFoam, bool[] _isExplo, int[] _isLipFalling, bool[] _isFoamInBarrel, float[] _hollows, float[] _heights, float[] _lipThickness)
	{
		int nbFoam = 0;
		int sumCols = 0;
		float sumHeights = 0f;
		for (int i = 0; i < _nbCols; i++)
		{
			if (_isFoam[i])
			{
				nbFoam++;
				sumCols += i;
				sumHeights += _heights[i];
			}
		}

		if (nbFoam == 0)
		{
			if (__rumble != null)
				__rumble.emitter.volume = 0f;
			return;
		}

		if (__rumble == null)
		{
			AudioSource source = YRSoundManager.PlayEvent(eventGroup, waveRumble.name, WAVE_EMITTER, waveRumble.toHashtable());
			if (source == null)
				return;
			__rumble = new YRPlayingEmitter(source, waveRumble.volume);
		}

		float level = (float)nbFoam / _nbCols * Mathf.Min(1f, sumHeights / nbFoam / RUMBLE_FULL_HEIGHT);
		__rumble.emitter.volume = __rumble.volume * level;
		__waveEmitter.transform.position = __waveDisplay.getPositionBone(sumCols / nbFoam, IMPACT_BONE);
	}

	#endregion
}
