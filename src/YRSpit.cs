/*
 * Record of a spit at (x, y) with a power, a direction of 1 for left or -1 for right, and a length
 * that starts at 1.
 */
using UnityEngine;

public class YRSpit {

	public static int GOING_LEFT = 1;
	public static int GOING_RIGHT = -1;
	
	public float x;
	public float y;
	
	public float power;
	public float length;
	
	public float dt;
	
	public int direction;
	
	public YRSpit(float _x, float _y, float _power, int _direction ) {
		x = _x;
		y = _y;
		power = _power;
		length = 1;
		
		direction = _direction;
	}
	
	public string toString() {
		return "X=" + x + " / Y=" + y + " / POWER=" + power + " / LENGTH=" + length + " / DIRECTION=" + direction;
	}
}
