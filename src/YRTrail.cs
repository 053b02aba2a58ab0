/*
 * Keeps the rider's most recent trail points in a bounded list, newest first. It gives the trail
 * position at a given time by interpolating between stored points. Positions are forwarded to the
 * LineRenderer on the scene object "trail", which must exist.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class YRTrail
{

	// le nombre max de points a considérer
	protected int __nbPts ;
	
	// file (pile) contenant les positions du rider
	protected ArrayList __tabPts ;
	
	protected LineRenderer __lineRenderer ;
	protected GameObject __trailObject;

	
	public YRTrail(int _nbPts)
	{
		__nbPts = _nbPts ;
		__tabPts = new ArrayList(_nbPts) ;
	
		__trailObject = GameObject.Find ("trail") ;
		__lineRenderer = __trailObject.GetComponent<LineRenderer> () ;

	}
	
	public void reset()
	{
		__tabPts.Clear();
	}
	/*
	 * addPoint
	 */
	public void addPoint(YRTrailPoint _pt)
	{
		// Once the list is full, the oldest point at the end is dropped before the new one goes in
		// front. Points should be added in increasing time order so that times decrease along the
		// list.
		if (__tabPts.Count < __nbPts)
		{
			__tabPts.Insert(0, _pt);	
		}
		else
		{
			__tabPts.RemoveAt(__tabPts.Count -1);
			__tabPts.Insert(0, _pt);
		}
	}
	

	/// <summary>
	/// Needs at least one point; an empty list throws at index 0. A time at or after the newest
	/// point returns that stored object itself.
	/// </summary>
	public YRTrailPoint getPoint(float _t)
	{
		int ptTime = 0 ;
		bool found = false ;
		
		// on recupere sa position et son temps
		YRTrailPoint t = (YRTrailPoint) __tabPts[0];

		if (_t >= t.t )
		{
			return t;
		}
		
		while (!found && ptTime < __tabPts.Count -1)
		{
			t = (YRTrailPoint) __tabPts[ptTime +1];
			
			if (_t >= t.t )
			{
				found = true ;
			}
			else
			{
				ptTime++;
			}
		}

		// fin de la trace.
		if (ptTime >= __tabPts.Count -1)
		{
			// no more trail
			return (YRTrailPoint) __tabPts[__tabPts.Count-1] ;
		}
		
		
		YRTrailPoint t0 = (YRTrailPoint) __tabPts[ptTime] ;
		
		
		// calcul de la position a l'instant _t
		float deltaT = t0.t - t.t;
		
		// Here t0.t > _t >= t.t, so deltaT is positive. Example: t at 1.0 with x 4, t0 at 2.0 with
		// x 10, and _t 1.25 give coef 0.75 and x = 4*0.75 + 10*0.25 = 5.5.
		float coef = (t0.t - _t )  / deltaT;
		float coefOpp = 1 - coef ;

		YRTrailPoint realPoint = new YRTrailPoint();
		realPoint.t = _t;
		realPoint.x = t.x * coef + t0.x * coefOpp;
		realPoint.y = t.y * coef + t0.y * coefOpp;
		realPoint.z = t.z * coef + t0.z * coefOpp;
		realPoint.trailWidth  = t.trailWidth * coef + t0.trailWidth * coefOpp;
		realPoint.yMax = t.yMax * coef + t0.yMax * coefOpp;
		return realPoint;
		
		
	}

	public void setPosition (int _index, Vector3 _pos)
	{
		__lineRenderer.SetPosition (_index, _pos) ;
	}
	public void printList()
	{
		
		Debug.Log ("List : ");
		
		
		int i =0 ;
		foreach (YRTrailPoint v in __tabPts)
		{
			Debug.Log (i + " : " + v.t) ;
			i++;
		}
			
		return ;
	}
	
	/// <summary>
	/// Returns the live list, so any change the caller makes changes the trail.
	/// </summary>
	public ArrayList getTrailTab()
	{
		return __tabPts ;
	}
	
	public void setTrailPosition(Vector3 _pos)
	{
		__trailObject.transform.position = _pos;

	}
	
}
