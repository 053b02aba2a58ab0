using UnityEngine;

public class YRMeteoUtils {

	public static float WEATHER_WIND_SPEED_MAX = 10;
	
	/// <summary>
	/// Both indices pick from eight compass headings 45° apart and must be 0 to 7.
	/// </summary>
	public static float CalculateWindCoef (int _windDir, float _windForce, int _offshoreSpot) {
		
		float[] DIRECTIONS = new float[]{ 0, 315, 270, 225, 180, 135, 90, 45 };
		// direction of the offshore in degrees
		float offshoreX = Mathf.Cos(DIRECTIONS[_offshoreSpot] * Mathf.Deg2Rad);
		float offshoreY = Mathf.Sin(DIRECTIONS[_offshoreSpot] * Mathf.Deg2Rad);
		
		float windX = Mathf.Cos(DIRECTIONS[_windDir] * Mathf.Deg2Rad);
		float windY = Mathf.Sin(DIRECTIONS[_windDir] * Mathf.Deg2Rad);
		
		// Distance in unit between u and v
		float distance = Mathf.Sqrt(
				(offshoreX - windX) * (offshoreX - windX) 
				+ (offshoreY - windY) * (offshoreY - windY)
			);

		// normalization from 0 to 1 (max = 2*speed)
		float coef = distance * _windForce / (2 * WEATHER_WIND_SPEED_MAX);
		
		return coef;
	}
	
}
