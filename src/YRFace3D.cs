/*
 * Models a triangle from three points: the constructor derives a unit normal and a plane constant,
 * and the other methods read the corners or normal to interpolate, report tilt angles, print, or
 * draw debug lines.
 */
using UnityEngine;

public class YRFace3D {

	protected Vector3 __normal;
	protected float __d;
	protected Vector3 __pt1;
	protected Vector3 __pt2;
	protected Vector3 __pt3;

	public YRFace3D( Vector3 _pt1 , Vector3 _pt2 , Vector3 _pt3 )
	{
		__pt1 = _pt1;
		__pt2 = _pt2;
		__pt3 = _pt3;

		Vector3 pt1ToPt2 = __pt2 - __pt1;
		Vector3 pt1ToPt3 = __pt3 - __pt1;

		// Crossing pt1→pt3 with pt1→pt2 sets which side the normal faces from the winding: corners
		// (0,0,0), (1,0,0), (0,0,1) give (0,1,0).
		__normal = Vector3.Cross( pt1ToPt3 , pt1ToPt2 ).normalized;

		// Plane constant such that normal·p + d is zero for any point p on the triangle; it is
		// zero for the example above.
		__d = - _pt1.x * __normal.x - _pt1.y * __normal.y - _pt1.z * __normal.z;
		
	}

	public float getZ( float _x , float _y )
	{

		float zMin = Mathf.Min( new float[]{ __pt3.y , __pt2.y , __pt1.y } );
		float zMax = Mathf.Max( new float[]{ __pt3.y , __pt2.y , __pt1.y } );

		// Position of _y between the lowest and highest corner y, 0 at the lowest and 1 at the
		// highest.
		float ratio = ( _y - zMin ) / ( zMax - zMin );

		float xResult = __pt3.x + ( ( __pt1.x  - __pt3.x ) * ratio );

		return xResult;

	}

	public string ToString()
	{

		return __normal.ToString() +" / " + __d.ToString();

	}

	public Vector2 getInclinaison()
	{
		
		Vector2 resultVect2 = new Vector2();

		float x = __normal.x;
		float y = __normal.z;
		float z = __normal.y;

		resultVect2.x = Mathf.Atan( y / z ) * Mathf.Rad2Deg;

		if( z <= 0)
		{

			resultVect2.y = - (Mathf.Atan(x / z) * Mathf.Rad2Deg);

		}
		else
		{ 

			resultVect2.y = 180 - Mathf.Atan(x / z) * Mathf.Rad2Deg;

		}

		return resultVect2;

	}

	public Vector3 getNorm()
	{

		return __normal;

	}

	public void draw()
	{

		Debug.DrawLine( __pt1 , __pt2 , Color.blue );
		Debug.DrawLine( __pt1 , __pt3 , Color.green );
		Debug.DrawLine( __pt2 , __pt3 , Color.yellow );

		Vector3 vTest = ( __pt1 + __pt2 + __pt3 ) * .333f;
		Debug.DrawLine( vTest , vTest + __normal , Color.red );

	}

}
