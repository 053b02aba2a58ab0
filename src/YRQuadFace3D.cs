/*
 * Models a four-cornered surface patch whose corners run pt1, pt2, pt4, pt3 around the edge, so
 * pt4 faces pt1. Set, which the four-point constructor also calls, caches the centre, a unit
 * normal and a unit x director; the parameterless constructor leaves them zero until Set runs. The
 * other methods map world positions onto the patch using its two edges out of pt1, turn the normal
 * into angles, or draw debug lines.
 */
using UnityEngine;

public class YRQuadFace3D {

	protected Vector3 __normal;
	protected Vector3 __xDirector;
	protected Vector3 __pt1;
	protected Vector3 __pt2;
	protected Vector3 __pt3;
	protected Vector3 __pt4;
	protected Vector3 __center;

	public YRQuadFace3D()
	{


	}

	public YRQuadFace3D( Vector3 _pt1 , Vector3 _pt2 , Vector3 _pt3 , Vector3 _pt4 )
	{
		Set(_pt1, _pt2, _pt3, _pt4);
	}

	public void Set( Vector3 _pt1 , Vector3 _pt2 , Vector3 _pt3 , Vector3 _pt4 )
	{
		
		__pt1 = _pt1;
		__pt2 = _pt2;
		__pt3 = _pt3;
		__pt4 = _pt4;

		__center = (__pt1 + __pt2 + __pt3 + __pt4) * .25f;

		Vector3 pt1ToPt2 = __pt2 - __pt1;
		Vector3 pt1ToPt3 = __pt3 - __pt1;
		
		// The normal sums the cross products of triangles (pt1,pt2,pt3) and (pt4,pt3,pt2) before
		// normalizing, so each triangle counts in proportion to its area; corners (0,0,0),
		// (1,0,0), (0,0,1), (1,0,1) give (0,-1,0).
		__normal = Vector3.Cross( pt1ToPt2 , pt1ToPt3 ); 
		__xDirector = Vector3.Cross(__normal, Vector3.forward);

		Debug.DrawRay(_pt1, __xDirector * 100f, Color.clear);

		pt1ToPt2 = __pt3 - __pt4;
		pt1ToPt3 = __pt2 - __pt4;

		__normal += Vector3.Cross( pt1ToPt2 , pt1ToPt3 );; 

		__normal.Normalize();

		// Crossing with world forward gives a direction perpendicular to both; in the example
		// above each cross gives (-1,0,0) and the sum normalizes back to (-1,0,0).
		__xDirector += Vector3.Cross(__normal, Vector3.forward);

		__xDirector.Normalize();

	}

	public Vector3 GetPositionOnPlane(Vector3 worldPosition)
	{
		Vector3 pt1ToPt2 = __pt2 - __pt1;
		Vector3 pt1ToPt3 = __pt3 - __pt1;
		Vector3 pt1ToWorldPos = worldPosition - __pt1;

		// The ratios come from the y part of pt1→pt2 and the z part of pt1→pt3, so an edge with a
		// zero in that component divides by zero.
		float Y = pt1ToWorldPos.y / pt1ToPt2.y;
		float Z = pt1ToWorldPos.z / pt1ToPt3.z;

		Vector3 resPos = pt1ToPt2 * Y + pt1ToPt3 * Z;

		return __pt1 + resPos;
	}

	public Vector3 GetProjectedPosition(Vector3 worldPosition)
	{
		Vector3 resPos = new Vector3();
		Vector3 pt1ToPt2 = __pt2 - __pt1;
		Vector3 pt1ToPt3 = __pt3 - __pt1;
		Vector3 pt1ToWorldPos = worldPosition - __pt1;

		float X = pt1ToWorldPos.x / pt1ToPt2.x;
		float Z = pt1ToWorldPos.z / pt1ToPt3.z;


			// Adds a lift along the x director scaled by the world height, dividing by its y; a
			// flat director (zero y) adds none.
			resPos = pt1ToPt2 * X + pt1ToPt3 * Z + (__xDirector.y != 0f ? worldPosition.y / __xDirector.y * __xDirector : Vector3.zero);
		
		// Unlike GetPositionOnPlane, the result stays relative to pt1 rather than being moved back
		// to world space.
		return resPos;
	}

	public Vector2 getInclinaison()
	{

		Vector2 resultVect2 = new Vector2();
		
		float x = __normal.x;
		float y = __normal.z;
		float z = __normal.y;

		// Atan2 keeps the full signed angle range and needs no guard when the normal's y is zero.
		resultVect2.x = Mathf.Atan2( y , z ) * Mathf.Rad2Deg;

		resultVect2.y = (Mathf.Atan2(x , z) * Mathf.Rad2Deg);



		//Keep the rotation direction consistent
		resultVect2.y *= (-1);

		return resultVect2;
		
	}

	//Get Quad's x tilt and z tilt
	public Vector3 GetSurfaceTilt()
	{
		Vector3 result = new Vector3(Vector3.Angle(__pt2 - __pt1, Vector3.up), 0, Vector3.Angle(__pt3 - __pt1, Vector3.up));// uses world axes
		Debug.Log(result);
		return result;
	}

	//Get car's x tilt and z tilt
	public Vector3 GetTilt(Vector3 A)
	{
		// Round-trips through a quaternion, which rewrites the angles into the 0 to 360 degree
		// range, so (-10,0,0) becomes (350,0,0).
		Vector3 resPos = Quaternion.Euler(A).eulerAngles;;
		return resPos;
	}

	public Vector3 GetXDirector()
	{
		
		return __xDirector;
		
	}

	public Vector3 getNorm()
	{
		
		return __normal;
		
	}
	
	public Vector3 getCenter()
	{
		
		return __center;
		
	}
	
	public void draw()
	{

		draw( 1f );

	}

	public void draw( float duration  )
	{
		
		Debug.DrawLine( __pt1 , __pt2 , Color.green, duration );
		Debug.DrawLine( __pt2 , __pt4 , Color.green, duration );
		Debug.DrawLine( __pt4 , __pt3 , Color.green, duration );
		Debug.DrawLine( __pt3 , __pt1 , Color.green, duration );
		
		// No duration is passed, so the normal line shows for a single frame while the edges last
		// duration seconds.
		Debug.DrawLine( __center , __center + __normal , Color.red );


		
	}

	public Vector3 DebugPositionOnPlane(Vector3 worldPosition)
	{
		Vector3 resPos = new Vector3();

		//Project using a matrix with a basis change
		Vector3 pt1ToPt2 = __pt2 - __pt1;
		Vector3 pt1ToPt3 = __pt3 - __pt1;
		Vector3 pt1ToWorldPos = worldPosition - __pt1;
		
		float X = pt1ToWorldPos.x / pt1ToPt2.x;
		float Z = pt1ToWorldPos.z / pt1ToPt3.z;

		resPos = pt1ToPt2 * X + pt1ToPt3 * Z;

		
		// The rays are lifted 0.1 and 0.2 above pt1 so the edge rays and the scaled-edge rays
		// don't overlap on screen.
		Debug.DrawRay(__pt1 + Vector3.up * .1f, pt1ToPt2, Color.red);
		Debug.DrawRay(__pt1 + Vector3.up * .1f, pt1ToPt3, Color.red);
		Debug.DrawRay(__pt1, pt1ToWorldPos, Color.yellow);
		Debug.DrawRay(__pt1 + Vector3.up * .2f, pt1ToPt2 * X, Color.cyan);
		Debug.DrawRay(__pt1 + Vector3.up * .2f, pt1ToPt3 * Z, Color.cyan);
		Debug.DrawRay(__pt1 + Vector3.up * .2f, resPos, Color.green);

		return resPos;
	}

	public override string ToString ()
	{
		return "Origin : " + __pt1 + ", Normal : " + __normal;
	}

}
