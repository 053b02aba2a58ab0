using UnityEngine;

/// <summary>
/// Tuning of the spray blown off the crests (YRWaveDisplay): where it leaves the wave, from which
/// state, and the size, life, emission and speed of its particles (world units, seconds).
/// </summary>
public class YRCrestsParticlesParams {

	// Bone the spray leaves from: the lip's tip (YRWaveData), the crest of a wave without lip.
	public int BONE_CRETES = 31;

	// A column's crest sprays from this state on (the lip starting to pitch) and its spray grows up to
	// state 5; with RND_MIN, also the random speeds of the crest emitters.
	public float VRAIES_CRETES_RND_MAX = 2f;
	public float VRAIES_CRETES_RND_MIN = 0.5f;

	// Particle sizes, when the lip starts to fall (DEB) and when it lands (FIN).
	public float VRAIES_CRETES_SIZE_MIN_DEB = 0.05f;
	public float VRAIES_CRETES_SIZE_MIN_FIN = 0.1f;
	public float VRAIES_CRETES_SIZE_MAX_DEB = 0.1f;
	public float VRAIES_CRETES_SIZE_MAX_FIN = 0.2f;

	// Particle lives.
	public float VRAIES_CRETES_LIFE_MIN_FIN = 0.5f;
	public float VRAIES_CRETES_LIFE_MAX_DEB = 1f;
	public float VRAIES_CRETES_LIFE_MAX_FIN = 1.5f;

	// Particles a second.
	public float VRAIES_CRETES_EMISSION_MIN = 10f;
	public float VRAIES_CRETES_EMISSION_MID = 30f;
	public float VRAIES_CRETES_EMISSION_MAX = 60f;

	// Speeds, for a wave 3.5 m high.
	public float VRAIES_CRETES_Vx_MIN = 0.5f;
	public float VRAIES_CRETES_Vx_MAX = 1.5f;
	public float VRAIES_CRETES_Vy_MIN = 1f;
	public float VRAIES_CRETES_Vz_MIN = 0f;
}
