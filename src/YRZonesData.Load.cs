using UnityEngine;

/// <summary>
/// The zone tables: for every hollow, pose (1 to 5) and height step up to MAX_HEIGHT, the values that
/// the zone tools (YRWaveCtrlZones_Surf and _Bodyboard, calcZones) write as setZoneInfo lines, worked
/// out here with the same calculation (up the face only, see calcZone) on the bones that YRWaveData's
/// offsets give, instead of read from the tools' output. Heights below the first step keep 0, as the
/// tools start at HEIGHT_RESOL.
/// </summary>
public partial class YRZonesData {

	// Smallest room (world units) between the face and the lip above it for the rider: the zone tools'
	// zoneHeight (surf) and e (bodyboard).
	protected static float SURF_ZONE_HEIGHT = 0.468f;
	protected static float BODYBOARD_ZONE_HEIGHT = 0.270f;

	protected static int LIP_TIP_BONE = 31;

	protected static void loadZonesBodyboard () {
		loadZones(BODYBOARD_ZONE_HEIGHT);
	}

	protected static void loadZonesSurf () {
		loadZones(SURF_ZONE_HEIGHT);
	}

	protected static void loadZones (float _zoneHeight) {
		YRWaveData.InitTranslates();

		int height_steps = Mathf.RoundToInt(YRWaveData.MAX_HEIGHT / YRWaveData.HEIGHT_RESOL);
		Vector2[] bones = new Vector2[YRWaveData.NB_BONES];
		for (int hollow = 0; hollow < YRWaveData.NB_HOLLOW; hollow++) {
			for (int pose = 1; pose < YRWaveData.NB_POSES; pose++) {
				for (int step = 1; step <= height_steps; step++) {
					float height = step * YRWaveData.HEIGHT_RESOL;
					// the column as the wave controller builds it: the offsets times the height, added up
					bones[0] = Vector2.zero;
					for (int j = 1; j < YRWaveData.NB_BONES; j++) {
						bones[j].x = bones[j - 1].x + YRWaveData.GetTranslateX(j, hollow, pose) * height;
						bones[j].y = bones[j - 1].y + YRWaveData.GetTranslateY(j, hollow, pose) * height;
					}
					calcZone(hollow, pose, height, bones, _zoneHeight);
				}
			}
		}
	}

	/**
	 * calcZones of the zone tools on one column. zImpact is the height of the impact point (the lip's
	 * tip); going up the face from it, the first bone with room enough under the lip starts the zone
	 * (zFinImpact, the impact point itself when the first bone past it has room), the first one after
	 * it without room ends it (zFinTube); yMax is the highest bone's height.
	 */
	protected static void calcZone (int _hollow, int _pose, float _height, Vector2[] _bones, float _zoneHeight) {
		const int SAND_INDEX = 0;
		const int STEP_INDEX = 1;
		const int SURF_INDEX = 2;

		Vector2 waterLine = _bones[LIP_TIP_BONE];
		Vector2 leftPoint = Vector2.zero;
		Vector2 rightPoint = Vector2.zero;

		bool end = false;
		int boneIndex = 1;
		int state = SAND_INDEX;
		Vector2 previousBone = Vector2.zero;
		float previousStep = 0f;
		bool isFirst = true;

		// The walk stops below the highest bone: past it come the lip's bones, with no face under them,
		// where the tools' lookup of the bone above (the next bone, with no bone before it) gives
		// nothing meaningful. A walk that ends there found no room (no zone) or no end to the room (the
		// zone goes up to the top).
		int enabledBoneIndex = YRMaxHeightBones.getBoneIndex(_hollow, _pose);
		while (!end && boneIndex < enabledBoneIndex) {
			Vector2 currentBone = _bones[boneIndex];

			if (state == SAND_INDEX && currentBone.x > waterLine.x) {
				state = STEP_INDEX;
				isFirst = true;
			}

			if (state == STEP_INDEX) {
				Vector2 bone2;
				Vector2 refBone;
				// the part of the wave above this bone, with the zone tools' interpolation
				if (findBoneAbove(_bones, boneIndex, out bone2, out refBone)) {
					float previousHeight2 = refBone.y + ((currentBone.x - bone2.x) * (refBone.y - bone2.y)) / (bone2.x - refBone.x);

					if (previousHeight2 - currentBone.y >= _zoneHeight && !isFirst) {
						leftPoint = zoneEdge(previousBone, currentBone, previousStep, previousHeight2, _zoneHeight, false);
						state = SURF_INDEX;
					} else if (previousHeight2 - currentBone.y >= _zoneHeight && isFirst) {
						leftPoint = waterLine;
						state = SURF_INDEX;
					} else {
						previousStep = previousHeight2;
					}
				} else {
					// nothing above: no zone
					leftPoint = waterLine;
					rightPoint = waterLine;
					end = true;
				}
				isFirst = false;
			}

			if (state == SURF_INDEX) {
				Vector2 bone2;
				Vector2 refBone;
				if (findBoneAbove(_bones, boneIndex, out bone2, out refBone)) {
					float newHeight2 = refBone.y - ((currentBone.x - bone2.x) * (refBone.y - bone2.y)) / (bone2.x - refBone.x);

					if (newHeight2 - currentBone.y <= _zoneHeight) {
						rightPoint = zoneEdge(previousBone, currentBone, previousStep, newHeight2, _zoneHeight, true);
						state = -1;
						end = true;
					} else {
						previousStep = newHeight2;
					}
				} else {
					rightPoint = new Vector2(-1f, -1f);
					end = true;
				}
			}

			previousBone = currentBone;
			boneIndex++;
		}

		if (!end && state == SURF_INDEX) {
			rightPoint = _bones[enabledBoneIndex];
		} else if (!end) {
			leftPoint = waterLine;
			rightPoint = waterLine;
		}

		if (leftPoint.y < waterLine.y)
			leftPoint.y = waterLine.y;

		setZoneInfo(_hollow, _pose, _height, waterLine.y, leftPoint.y, rightPoint.y, _bones[enabledBoneIndex].y);
	}

	/**
	 * The first bone after _index back at or before its x (bone2), and the bone before it (refBone,
	 * zero when bone2 is the very next bone), as the zone tools look for them.
	 */
	protected static bool findBoneAbove (Vector2[] _bones, int _index, out Vector2 _bone2, out Vector2 _refBone) {
		_bone2 = Vector2.zero;
		_refBone = Vector2.zero;
		for (int i = _index + 1; i < YRWaveData.NB_BONES; i++) {
			_bone2 = _bones[i];
			if (_bone2.x <= _bones[_index].x)
				return true;
			_refBone = _bone2;
		}
		return false;
	}

	/**
	 * Point between the previous bone and this one where the room above reaches _zoneHeight: the zone
	 * tools' intersection of the face with the line of the heights above it.
	 */
	protected static Vector2 zoneEdge (Vector2 _previousBone, Vector2 _currentBone, float _previousStep, float _heightAbove, float _zoneHeight, bool _isEnd) {
		float slopeA = (_currentBone.y - _previousBone.y) / (_currentBone.x - _previousBone.x);
		float cstA = _currentBone.y - slopeA * _currentBone.x;
		float slopeB = (_heightAbove - _previousStep) / (_currentBone.x - _previousBone.x);
		float cstB = _heightAbove - slopeB * _currentBone.x;
		float y = (cstB - slopeB * cstA / slopeA) / (1 - slopeB / slopeA);
		float x = (y - cstA) / slopeA;

		float distAC = Mathf.Sqrt((_previousBone.y - y) * (_previousBone.y - y) + (_previousBone.x - x) * (_previousBone.x - x));
		float opposite = _previousStep - _previousBone.y;
		float newDistAC = _zoneHeight * distAC / opposite;
		float distBC = Mathf.Sqrt((_currentBone.y - _previousBone.y) * (_currentBone.y - _previousBone.y) + (_currentBone.x - _previousBone.x) * (_currentBone.x - _previousBone.x));

		// the start of the zone measures from the intersection back to the previous bone, its end from
		// the intersection to this bone
		float lastDistAC;
		if (_isEnd)
			lastDistAC = newDistAC - Mathf.Sqrt((_currentBone.y - y) * (_currentBone.y - y) + (_currentBone.x - x) * (_currentBone.x - x));
		else
			lastDistAC = newDistAC - distAC;
		float prct = lastDistAC / distBC;

		return new Vector2(prct * (_currentBone.x - _previousBone.x) + _previousBone.x, prct * (_currentBone.y - _previousBone.y) + _previousBone.y);
	}
}
