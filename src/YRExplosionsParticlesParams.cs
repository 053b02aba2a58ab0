using UnityEngine;

/// <summary>
/// Tuning of the splash where the lip lands (YRWaveDisplay): speeds of its particles, in world units a
/// second, each with a random part added (0 to 2 in x, 0 to 1 in y and z). The upward speed goes from
/// Y_DEB as the lip lands to Y_FIN as the splash dies, and grows with the wave's height and hollow.
/// </summary>
public class YRExplosionsParticlesParams {

	// Forward (-x, in front of the face) to backward.
	public float EXPLO_SPEED_X = -1f;
	public float EXPLO_SPEED_Y_DEB = 1f;
	public float EXPLO_SPEED_Y_FIN = 0.3f;
	// Along the wave, centred by the random part.
	public float EXPLO_SPEED_Z = -0.5f;
}
