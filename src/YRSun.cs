/*
 * Places a light on an arc around its parent for a given hour and picks a matching sky and light
 * color. SetHour maps the hour between a min and a max onto a half circle. It splits that arc into
 * a sideways part and an upward part from orientation_northPole, points the light at the parent
 * and yaws the parent by orientation_direction. It then picks a time-of-day entry from
 * colorsOverDay and draws one of its sky variants at random. It sends that skybox to the
 * environment's sky and sets the light's color and an intensity that peaks halfway through the
 * range.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One time-of-day entry that applies once the hour is past its hour value; its skies are the
/// variants that one is drawn from at random.
/// </summary>
[System.Serializable]
public class YRSunColor
{
	public float hour;
	public string name = string.Empty;
	
	public List<YRSkyInfos> skies = new List<YRSkyInfos> ();
}


public class YRSun : MonoBehaviour
{
	
	
	public float orientation_northPole = 90;
	public float orientation_direction = 0;
	
	public string color = "FFFFFFFF";
	public float intensity = 0.35f;
	
	public float horizontalRadius = 1;
	public float verticalRadius = 1;
	
	public float hour = 8;
	
	public List<YRSunColor> colorsOverDay = new List<YRSunColor> ();
	/// <summary>
	/// Index into the matched entry's skies, or -1 when the matched entry had none; it is left as
	/// is when no entry matched.
	/// </summary>
	public int currentSky = 0;
	
	private YRSkyInfos currentSkyInfos = null;
	
	protected float hourPercentage = 0;
	
	public GameObject guizmo;
	
	public const float MIN_HOUR = 6;
	public const float MAX_HOUR = 20;
	
	
	
	// Use this for initialization
	void Start ()
	{

		Light sun = GetComponent<Light> ();
		sun.color = ColorTool.HexToColor (color);
		sun.intensity = intensity;
	}
	
	public void SetSunIntensity (float _newIntensity)
	{
		
		intensity = _newIntensity;
		
		Light sun = GetComponent<Light> ();
		sun.intensity = this.intensity;
		
	}
	
	public void SetSunColor (string _newColor)
	{
		
		color = _newColor;
		
		Light sun = GetComponent<Light> ();
		sun.color = ColorTool.HexToColor (color);
		
	}
	
	public void SetSunColor (Color _newColor)
	{
		
		color = ColorTool.ColorToHex (_newColor);
		
		Light sun = GetComponent<Light> ();
		sun.color = _newColor;
		
	}
	
	public void SetSunOrientation (Vector3 _newOrientation)
	{
		
		if (AppParams.Instance.logEnvironment) {
			Debug.Log ("[YREnvironment] - rotate sun : " + _newOrientation);
		}
		
		
		// The light's local position is rotated by its parent, so clearing the parent's yaw from
		// SetHour also moves the light.
		transform.parent.rotation = Quaternion.Euler (Vector3.zero);
		transform.rotation = Quaternion.Euler (_newOrientation);
		
	}
	
	public void SetSpot (float _northPole = 90, float _direction = 0)
	{
		orientation_northPole = _northPole;
		orientation_direction = _direction;
	}
	
	public void SetHour (float _hour, float _minHour = 6, float _maxHour = 20)
	{
		hour = Mathf.Clamp (_hour, _minHour, _maxHour);
		// Fraction of the range from 0 to 1; for example, hour 13 with a range of 6 to 20 gives
		// 7/14 = 0.5.
		hourPercentage = (hour - _minHour) / (_maxHour - _minHour);
		
		
		
		// Keeps the angle off 0 and 180, where one of the two shares below would reach zero.
		orientation_northPole = Mathf.Clamp (orientation_northPole, 0.05f, 179.95f);
		
		float horizontalLightPercentage = 0.0f;
		float verticalLightPercentage = 0.0f;
		
		// Splits the arc into sideways (n) and upward (y) reach: 90 is fully vertical, 45 gives
		// 0.5 and 0.5, and 135 gives 0.5 and 0.5 with n mirrored to the other side.
		if (orientation_northPole == 90) {
			horizontalLightPercentage = 0f;
			verticalLightPercentage = 1f;
		}else if(orientation_northPole > 90){
			horizontalLightPercentage = (orientation_northPole%90)/90.0f;
			verticalLightPercentage = 1.0f - (orientation_northPole%90)/90.0f;
		}else{
			horizontalLightPercentage = 1.0f - (orientation_northPole%90)/90.0f;
			verticalLightPercentage = (orientation_northPole%90)/90.0f;
		}
		
		// Half a turn over the day: 0 at the min hour, PI/2 at the midpoint and PI at the max
		// hour.
		float sunPlanePosition = Mathf.PI * hourPercentage;
		
		float n = (orientation_northPole > 90 ? -1.0f : 1.0f) * Mathf.Sin (sunPlanePosition) * (horizontalRadius * horizontalLightPercentage);
		// z runs from -horizontalRadius at the min hour, through 0 at the midpoint, to
		// +horizontalRadius at the max hour, while n and y rise and fall with the sine.
		float z = -1.0f * (Mathf.Cos (sunPlanePosition) * horizontalRadius);
		float y = Mathf.Sin (sunPlanePosition) * (verticalRadius * verticalLightPercentage);
		
		
		
		transform.localPosition = Vector3.zero + new Vector3 (n, y, z);
		
		
		// Aiming at the parent makes the light shine toward the center of the arc; the parent yaw
		// that follows turns the whole arc by orientation_direction.
		transform.LookAt (transform.parent.position);
		
		transform.parent.transform.rotation = Quaternion.Euler (new Vector3 (0, orientation_direction, 0));
		
		if (colorsOverDay != null && colorsOverDay.Count > 0) {
		
			YRSunColor matchedSky = null;
		
			// Looks for the latest entry whose hour is strictly below the current hour, so an
			// entry at exactly the current hour does not match. The first entry below the hour is
			// taken even if it has no skies, but later entries replace it only if they have skies.
			foreach (YRSunColor sky in colorsOverDay) {

				if (sky.hour < hour) {
					if (matchedSky == null || (matchedSky.hour < sky.hour && sky.skies != null && sky.skies.Count > 0)) {
						matchedSky = sky;
					}
				}
			}
			
			if (matchedSky != null) {
			
				// A new random variant is drawn on each call, so repeated calls with the same hour
				// can switch skies.
				currentSky = matchedSky.skies != null && matchedSky.skies.Count > 0 ? Random.Range (0, matchedSky.skies.Count) : -1;
				
				if (currentSky >= 0) {
					currentSkyInfos = matchedSky.skies [currentSky];
					YREnvironment.Instance.sky.ChangeWeather (matchedSky.skies [currentSky].skybox);
					
					Light sun = GetComponent<Light> ();
					sun.color = matchedSky.skies [currentSky].color;
					color = ColorTool.ColorToHex (sun.color);
					// Equals intensity times sin(angle): full at the midpoint and 0 at the min and
					// max hours. For example, hour 9.5 with a range of 6 to 20 gives angle PI/4
					// and about 0.71 of intensity.
					sun.intensity = this.intensity - ((1f - Mathf.Sin (sunPlanePosition)) * this.intensity);
				}
			}
		}
	}
	
	public void Randomize (float _minHour = 6, float _maxHour = 20)
	{
		// The hour is drawn within the given bounds but mapped onto the arc with MIN_HOUR and
		// MAX_HOUR, which also clamp it.
		this.SetHour (Random.Range (_minHour, _maxHour), MIN_HOUR, MAX_HOUR);
	}
	
	// update from the editor (values are already set)
	public void UpdateFromEditor ()
	{
		this.SetHour (hour, MIN_HOUR, MAX_HOUR);
	}
	
	public Color getCurrentColor ()
	{
		// Falls back to the Light's color until SetHour has picked a sky variant.
		return currentSkyInfos != null ? currentSkyInfos.color : GetComponent<Light> ().color;
	}
	
	public YRSunColor getCurrentSkyTime ()
	{
		// Unlike SetHour, this accepts an entry at exactly the current hour and ignores whether it
		// has skies. The first entry is taken unconditionally, so a later entry replaces it only
		// when its hour is not below the first entry's hour and not above the current hour. An
		// empty list returns null.
		YRSunColor matchedSky = null;
		
		foreach (YRSunColor sky in colorsOverDay) {
			if (matchedSky == null) {
				matchedSky = sky;
			} else if (sky.hour <= hour && sky.hour >= matchedSky.hour) {
				matchedSky = sky;
			}
		}
		
		return matchedSky;
	}
}
