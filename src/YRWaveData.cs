using UnityEngine;

/// <summary>
/// Shape of a wave column: for each bone, hollow and pose, the offset (x, y) of the bone from the one
/// before it, for a wave one metre high, in world units (YRWaveDisplay.METERS_TO_WORLD a metre). The
/// wave controller multiplies the offsets by the column's height and adds them up from bone 1, so bone
/// j of a column sits at height * (offset 1 + ... + offset j); bone 0 is the far edge of the mesh.
///
/// The per-bone tables are rig data that the first commit doesn't hold; InitTranslates fills them in
/// their plainest working form, computed from a simple cross-section rather than read from the rig:
/// - bones 1 to the highest bone: the face, rising from the foot (x = 0, y = 0) to the top towards +x,
///   steeper with the pose and, for hollow waves, standing up to a wall at the top;
/// - the highest bone is the one YRMaxHeightBones gives for the hollow and pose;
/// - when the highest bone comes before LIP_TIP (hollows 1 to 5, from pose 2): the lip, thrown forward
///   (-x) from the top and coming down, with the pose, onto the face: its tip, bone LIP_TIP, is the
///   impact point (the zone tools' joint31), low on the face for hollow 5 and high for hollow 1, and the
///   lip and the face around it make the tube; then the lip's outer side (its thickness), folding back
///   up from the tip along part of the lip, below the top;
/// - otherwise (hollow 0, and every hollow at pose 1): no lip, the top is rounded and the last bones go down the back.
/// Pose 0 is the flat sea (pose 1's bones at height 0); the crushed profile is a low foam mound.
/// </summary>
public static class YRWaveData {

	public const int NB_COLUMNS = 40;
	public const int NB_BONES = 50;
	public const int NB_HOLLOW = 6;
	public const int NB_POSES = 6;

	/// <summary>
	/// Height step of the zone tables (YRZonesData), in metres, and the highest height they hold. A
	/// column higher than MAX_HEIGHT - HEIGHT_RESOL reads past the tables, so this is kept above the
	/// highest wave (about 6.6 m).
	/// </summary>
	public const float HEIGHT_RESOL = 0.25f;
	public const float MAX_HEIGHT = 8f;

	// Bone of the lip's tip: the impact point that the zone tools read as joint31 and the foam uses.
	private const int LIP_TIP = 31;

	// Cross-section, for a wave of height 1, by pose: height of the top, steepness of the face (its
	// largest angle, in degrees, for a wave without lip), part of its way the lip has gone.
	private static float[] TOP_HEIGHTS = { 0f, 0.6f, 0.9f, 1f, 1f, 1f };
	private static float[] FACE_ANGLES = { 0f, 25f, 40f, 50f, 55f, 55f };
	private static float[] LIP_LENGTHS = { 0f, 0f, 0.15f, 0.4f, 0.75f, 1f };
	// Angle (degrees) of the face at the top of a hollow 5 wave with a lip, 90 being a vertical wall;
	// lower hollows bend less.
	private static float[] CURL_ANGLES = { 0f, 0f, 40f, 70f, 85f, 90f };
	// The lip's way: thrown forward from the top (its reach for its drop, hollow 0 to 5), it comes down
	// onto the face (the impact) at a part of the height (hollow 0 to 5), going down and back (+x).
	private static float LIP_THROW_MIN = 0.3f;
	private static float LIP_THROW_MAX = 1.2f;
	private static float LIP_LANDING_MIN = 0.15f;
	private static float LIP_LANDING_MAX = 0.8f;
	private static Vector2 LIP_LANDING_WAY = new Vector2(0.5f, -1f);
	// Thickness of the lip, for its drop; part of the lip, from the top, that its outer side doesn't
	// fold back over.
	private static float LIP_THICKNESS = 0.12f;
	private static float LIP_FOLD_END = 0.7f;
	// Back of a wave without lip: length and drop, for a height of 1.
	private static float BACK_LENGTH = 2f;
	private static float BACK_DROP = 0.5f;
	// Crushed profile: height of the foam mound and length of its face (in bones), bone spacing.
	private static float CRUSHED_HEIGHT = 0.35f;
	private static int CRUSHED_FACE_BONES = 15;
	private static float CRUSHED_SPACING = 0.02f;

	private static float[,,] __translatesX;
	private static float[,,] __translatesY;
	private static float[] __translatesXEcrasement;
	private static float[] __translatesYEcrasement;
	// Mean bone length of the flat sea, for GetScaleFromTranslate.
	private static float __boneLength;

	/// <summary>
	/// Fills the tables; running it again gives the same tables.
	/// </summary>
	public static void InitTranslates() {
		__translatesX = new float[NB_BONES, NB_HOLLOW, NB_POSES];
		__translatesY = new float[NB_BONES, NB_HOLLOW, NB_POSES];
		__translatesXEcrasement = new float[NB_BONES];
		__translatesYEcrasement = new float[NB_BONES];

		YRMaxHeightBones.Init();

		Vector2[] points = new Vector2[NB_BONES];
		for (int hollow = 0; hollow < NB_HOLLOW; hollow++) {
			for (int pose = 0; pose < NB_POSES; pose++) {
				if (pose == 0) {
					// flat sea: pose 1's bones brought down to the water, so that the sea only rises
					computeProfile(hollow, 1, points);
					for (int j = 0; j < NB_BONES; j++)
						points[j].y = 0f;
				} else {
					computeProfile(hollow, pose, points);
				}
				for (int j = 1; j < NB_BONES; j++) {
					__translatesX[j, hollow, pose] = (points[j].x - points[j - 1].x) * YRWaveDisplay.METERS_TO_WORLD;
					__translatesY[j, hollow, pose] = (points[j].y - points[j - 1].y) * YRWaveDisplay.METERS_TO_WORLD;
				}
			}
		}

		__boneLength = 0f;
		for (int j = 1; j < NB_BONES; j++)
			__boneLength += __translatesX[j, 0, 0];
		__boneLength /= NB_BONES - 1;

		// crushed wave: a foam mound, its face over the first bones, then slowly going down
		for (int j = 0; j < NB_BONES; j++) {
			points[j].x = j * CRUSHED_SPACING;
			if (j <= CRUSHED_FACE_BONES)
				points[j].y = CRUSHED_HEIGHT * Mathf.SmoothStep(0f, 1f, (float)j / CRUSHED_FACE_BONES);
			else
				points[j].y = CRUSHED_HEIGHT * (1f - 0.3f * (j - CRUSHED_FACE_BONES) / (NB_BONES - 1 - CRUSHED_FACE_BONES));
		}
		for (int j = 1; j < NB_BONES; j++) {
			__translatesXEcrasement[j] = (points[j].x - points[j - 1].x) * YRWaveDisplay.METERS_TO_WORLD;
			__translatesYEcrasement[j] = (points[j].y - points[j - 1].y) * YRWaveDisplay.METERS_TO_WORLD;
		}
	}

	/// <summary>
	/// Positions of the bones of a wave of height 1 (pose 1 to 5), bone 0 at the foot (0, 0).
	/// </summary>
	private static void computeProfile(int _hollow, int _pose, Vector2[] _points) {
		int top = YRMaxHeightBones.getBoneIndex(_hollow, _pose);
		float height = TOP_HEIGHTS[_pose];
		bool hasLip = top < LIP_TIP;
		float hollowCoef = (float)_hollow / (NB_HOLLOW - 1);

		// face: unit steps whose angle goes up and back down (a rounded top) or, with a lip, bends more
		// and more up to the curl angle at the top; then scaled to the height of the top
		float curlAngle = hasLip ? CURL_ANGLES[_pose] * (0.4f + 0.6f * hollowCoef) : 0f;
		_points[0] = Vector2.zero;
		for (int j = 1; j <= top; j++) {
			float s = (j - 0.5f) / top;
			float angle = (FACE_ANGLES[_pose] * Mathf.Sin(Mathf.PI * s) + curlAngle * s * s * s) * Mathf.Deg2Rad;
			_points[j] = _points[j - 1] + new Vector2(Mathf.Cos(angle), Mathf.Sin(angle));
		}
		float faceScale = height / _points[top].y;
		for (int j = 1; j <= top; j++)
			_points[j] *= faceScale;
		Vector2 topPoint = _points[top];

		if (!hasLip) {
			// back of the wave
			for (int j = top + 1; j < NB_BONES; j++) {
				float v = (float)(j - top) / (NB_BONES - 1 - top);
				_points[j] = topPoint + new Vector2(BACK_LENGTH * height * v, -BACK_DROP * height * v * v);
			}
			return;
		}

		// lip: the first part (LIP_LENGTHS) of its way from the top to the impact on the face, a curve
		// thrown forward then coming down and back; then its outer side, folding back up from the tip
		float landingHeight = height * (LIP_LANDING_MAX + (LIP_LANDING_MIN - LIP_LANDING_MAX) * hollowCoef);
		Vector2 landing = new Vector2(0f, landingHeight);
		for (int j = 1; j <= top; j++) {
			if (_points[j].y >= landingHeight) {
				float a = (landingHeight - _points[j - 1].y) / (_points[j].y - _points[j - 1].y);
				landing.x = _points[j - 1].x + (_points[j].x - _points[j - 1].x) * a;
				break;
			}
		}
		// the lip has gone a part of its way: its tip that part of the way to the impact, its curve as
		// much smaller
		float lipLength = LIP_LENGTHS[_pose];
		Vector2 tip = topPoint + (landing - topPoint) * lipLength;
		float drop = topPoint.y - tip.y;
		float reach = (LIP_THROW_MIN + (LIP_THROW_MAX - LIP_THROW_MIN) * hollowCoef) * drop;
		Vector2 p1 = topPoint + new Vector2(-reach, 0f);
		Vector2 p2 = tip - LIP_LANDING_WAY.normalized * (0.5f * drop);
		for (int j = top + 1; j <= LIP_TIP; j++)
			_points[j] = bezier(topPoint, p1, p2, tip, (float)(j - top) / (LIP_TIP - top));
		for (int j = LIP_TIP + 1; j < NB_BONES; j++) {
			float v = (float)(j - LIP_TIP) / (NB_BONES - 1 - LIP_TIP);
			float u = 1f - v * (1f - LIP_FOLD_END);
			Vector2 way = bezierWay(topPoint, p1, p2, tip, u);
			// out of the tube: the lip's way turned a quarter clockwise
			Vector2 outside = new Vector2(way.y, -way.x).normalized;
			_points[j] = bezier(topPoint, p1, p2, tip, u) + outside * (LIP_THICKNESS * drop * Mathf.Sin(Mathf.PI * v));
		}
	}

	private static Vector2 bezier(Vector2 _p0, Vector2 _p1, Vector2 _p2, Vector2 _p3, float _u) {
		float v = 1f - _u;
		return _p0 * (v * v * v) + _p1 * (3f * v * v * _u) + _p2 * (3f * v * _u * _u) + _p3 * (_u * _u * _u);
	}

	private static Vector2 bezierWay(Vector2 _p0, Vector2 _p1, Vector2 _p2, Vector2 _p3, float _u) {
		float v = 1f - _u;
		return (_p1 - _p0) * (3f * v * v) + (_p2 - _p1) * (6f * v * _u) + (_p3 - _p2) * (3f * _u * _u);
	}

	public static float GetTranslateX(int _bone, int _hollow, int _pose) {
		return __translatesX[_bone, _hollow, _pose];
	}

	public static float GetTranslateY(int _bone, int _hollow, int _pose) {
		return __translatesY[_bone, _hollow, _pose];
	}

	public static float GetTranslateXEcrasement(int _bone) {
		return __translatesXEcrasement[_bone];
	}

	public static float GetTranslateYEcrasement(int _bone) {
		return __translatesYEcrasement[_bone];
	}

	/// <summary>
	/// Scale of a bone of the old rig whose offset is (_trX, _trY): its length along x, 1 for a bone of
	/// the flat sea; y and z keep 1.
	/// </summary>
	public static Vector3 GetScaleFromTranslate(float _trX, float _trY) {
		return new Vector3(Mathf.Sqrt(_trX * _trX + _trY * _trY) / __boneLength, 1f, 1f);
	}
}
