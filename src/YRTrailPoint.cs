/// <summary>
/// Plain mutable record of one trail sample: time, position, trail width and yMax. The full
/// constructor and setValues fill every field. The empty constructor leaves all fields zero for
/// later assignment.
/// </summary>
public class YRTrailPoint
{
	public float t ;
	public float x;
	public float y;
	public float z;
	
	public float trailWidth ;
	public float yMax;
	
	public YRTrailPoint(float _t, float _x, float _y, float _z, float _trailWidth, float _yMax)
	{
		t = _t ;
		x = _x;
		y = _y;
		z = _z;
		trailWidth = _trailWidth;
		yMax = _yMax;
		
	}

	public YRTrailPoint()
	{
	}
	
	public void setValues (float _t, float _x, float _y, float _z, float _trailWidth, float _yMax)
	{
		t = _t ;
		x = _x;
		y = _y;
		z = _z;
		trailWidth = _trailWidth;
		yMax = _yMax;
	}
}
