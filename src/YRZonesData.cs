using UnityEngine;

public partial class YRZonesData {

	public static string log = string.Empty;

	/**
	 * Zones description data
	 */
	public static float[] Z_IMPACT;
	public static float[] Z_FIN_IMPACT;
	public static float[] Z_FIN_TUBE;
	public static float[] Y_MAX;

	public static void InitZonesBodyboard () {
		// There is one slot per step from 0 up to MAX_HEIGHT inclusive, hence the +1. For example,
		// MAX_HEIGHT 3 with HEIGHT_RESOL 0.5 gives 7 steps.
		int height_steps = Mathf.RoundToInt(YRWaveData.MAX_HEIGHT / YRWaveData.HEIGHT_RESOL) + 1;
		// Both modes fill these same static arrays, so whichever Init ran last decides what every
		// getter reads.
		Z_IMPACT = new float[YRWaveData.NB_HOLLOW * (YRWaveData.NB_POSES - 1) * height_steps];
		Z_FIN_IMPACT = new float[YRWaveData.NB_HOLLOW * (YRWaveData.NB_POSES - 1) * height_steps];
		Z_FIN_TUBE = new float[YRWaveData.NB_HOLLOW * (YRWaveData.NB_POSES - 1) * height_steps];
		Y_MAX = new float[YRWaveData.NB_HOLLOW * (YRWaveData.NB_POSES - 1) * height_steps];
		loadZonesBodyboard();
	}
	
	public static void InitZonesSurf () {
		int height_steps = Mathf.RoundToInt(YRWaveData.MAX_HEIGHT / YRWaveData.HEIGHT_RESOL) + 1;
		Z_IMPACT = new float[YRWaveData.NB_HOLLOW * (YRWaveData.NB_POSES-1) * height_steps];
		Z_FIN_IMPACT = new float[YRWaveData.NB_HOLLOW * (YRWaveData.NB_POSES-1) * height_steps];
		Z_FIN_TUBE = new float[YRWaveData.NB_HOLLOW * (YRWaveData.NB_POSES-1) * height_steps];
		Y_MAX = new float[YRWaveData.NB_HOLLOW * (YRWaveData.NB_POSES-1) * height_steps];
		loadZonesSurf();
	}

	
	/**
	 * Saves the wanted line of data
	 */
	protected static void setZoneInfo (int _hollow,
	                                   int _pose,
	                                   float _height,
	                                   float _zImpact,
	                                   float _zFinImpact,
	                                   float _zFinTube,
	                                   float _yMax) {
		float d = _height/YRWaveData.HEIGHT_RESOL;
		// Stored heights round to the nearest step, and the getters round the same way. A height
		// of 1.9 steps is written to and read from step 2.
		int height_step = Mathf.RoundToInt(d);
		// Pose 0 has no slot, so pose 1 takes offset 0. Hollow varies fastest, then pose, then
		// height.
		int key = YRWaveData.NB_HOLLOW*(YRWaveData.NB_POSES-1)*height_step + YRWaveData.NB_HOLLOW*(_pose-1) + _hollow;
		Z_IMPACT[key] = _zImpact;
		Z_FIN_IMPACT[key] = _zFinImpact;
		Z_FIN_TUBE[key] = _zFinTube;
		Y_MAX[key] = _yMax;
	}
	
	
	/**
	 * Get for the given hollow, pose and height the max z when impact
	 */
	public static float getZImpact (int _hollow, int _pose, float _height) {
		// Poses 0 and 1 both return 0 here, even though setZoneInfo stores rows for pose 1.
		if (_pose-2<0) {
			return 0;
		}
		int height_step = Mathf.RoundToInt(_height / YRWaveData.HEIGHT_RESOL);
		int key = YRWaveData.NB_HOLLOW*(YRWaveData.NB_POSES-1)*height_step + YRWaveData.NB_HOLLOW*(_pose-1) + _hollow;
		return Z_IMPACT[key];
	}
	
	/**
	 * Get for the given hollow, pose and height the min z when impact
	 */
	public static float getZFinImpact (int _hollow, int _pose, float _height) {
		if (_pose-2<0) {
			return 0;
		}
		int height_step = Mathf.RoundToInt(_height / YRWaveData.HEIGHT_RESOL);
		int key = YRWaveData.NB_HOLLOW*(YRWaveData.NB_POSES-1)*height_step + YRWaveData.NB_HOLLOW*(_pose-1) + _hollow;
		return Z_FIN_IMPACT[key];
	}
	
	/**
	 * Get for the given hollow, pose and height the z (on the trajectory) when end
	 * of tube
	 */
	public static float getZFinTube (int _hollow, int _pose, float _height) {
		// Pose 0 borrows pose 1's row, and for both the impact start stands in for the tube end.
		if (_pose==0) {
			_pose = 1;
		}
		int height_step = Mathf.RoundToInt(_height / YRWaveData.HEIGHT_RESOL);
		int key = YRWaveData.NB_HOLLOW*(YRWaveData.NB_POSES-1)*height_step + YRWaveData.NB_HOLLOW*(_pose-1) + _hollow;
		if (_pose-2<0) {
			return Z_IMPACT[key];
		}
		return Z_FIN_TUBE[key];
	}
	
	/**
	 * Get for the given hollow, pose and height the y max of the tube (may not be on the tajectory)
	 */
	public static float getYMax (int _hollow, int _pose, float _height) {
		int height_step = Mathf.RoundToInt(_height / YRWaveData.HEIGHT_RESOL);
		// Only pose 0 is short-circuited. Pose 1 reads its stored value, unlike in the impact
		// getters.
		if (_pose==0) {
			// no pose
			return 0;
		} else {
			int key = YRWaveData.NB_HOLLOW*(YRWaveData.NB_POSES-1)*height_step + YRWaveData.NB_HOLLOW*(_pose-1) + _hollow;
			return Y_MAX[key];
		}
	}

}
