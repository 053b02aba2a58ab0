/*
 * Holds one wave key point's shape values plus three random spreads, and returns a random offset
 * within a spread on each call.
 */
using UnityEngine;

public class YRKeyPoint {
	
	public static float RANDOM_X = 6;
	public static float RANDOM_Y = 6;
	public static float RANDOM_HOLLOW = 1f;
	
	public float x;
	public float y;
	public float height;
	public float hollow;
	public float lipThickness;
	
	public float randomX;
	public float randomY;
	public float randomHollow;
	
	public YRKeyPoint(float _random=0, float _x=0f, float _y=0f, float _height=0f, float _hollow=0f, float _lipThickness=0f) {
		x = _x;
		y = _y;
		height = _height;
		hollow = _hollow;
		lipThickness=_lipThickness;
		
		
		
		// Maps _random to (_random - 1) / 4, so 1 gives 0 and 5 gives 1; each spread is that
		// factor times its static maximum, e.g. 3 gives 0.5 and randomX = 3.
		float random = (_random-1)/(4);
		
		
		
		this.randomX=RANDOM_X*random;
		this.randomY=RANDOM_Y*random;
		this.randomHollow=RANDOM_HOLLOW*random;
		
	}
	
	
	public YRKeyPoint (YRKeyPoint _keyPoint) {
		x = _keyPoint.x;
		y = _keyPoint.y;
		height = _keyPoint.height;
		hollow = _keyPoint.hollow;
		lipThickness = _keyPoint.lipThickness;
		
		randomX = _keyPoint.randomX;
		randomY = _keyPoint.randomY;
		randomHollow = _keyPoint.randomHollow;
	}
	
	
	/// <summary>
	/// When random waves are locked, the spread itself is returned as a fixed offset; otherwise the
	/// result is a uniform value in [-randomX, randomX].
	/// </summary>
	public float randomizeX() {
		if(!AppParams.Instance.lockRandomWave) {
			return Random.Range(-randomX, randomX);
		}
		else {
			return randomX;
		}
	}

	public float randomizeY() {
		
		if(!AppParams.Instance.lockRandomWave) {
			return Random.Range(-randomY, randomY);
		}
		else {
			return randomY;
		}
	}
	
	public float randomizeHollow() {
		
		if(!AppParams.Instance.lockRandomWave) {
			return Random.Range(-randomHollow, randomHollow);
		}
		else {
			return randomHollow;
		}
	}
}
