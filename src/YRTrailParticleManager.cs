/*
 * Drives a trail of particle emitters behind the rider. While emitting, update adds at most one
 * emitter at the rider each time elapsed time crosses a 1/60 s step, and records the height that
 * emitter may rise to. Every call then lifts each emitter and keeps it on the wave face or at Z0.
 * An emitter is disabled once it reaches its height or rises above the wave. Calling stop with a
 * duration fades the emitter size to zero before emission ends.
 */
using UnityEngine;

public class YRTrailParticleManager {

	protected YRParticleManager __particleManager;

	public float PAS_REMONTEE = 2f;

	protected float __currentPower;
	
	protected bool __emit;
	protected float __currentDt;

	protected static float INV_DT_ADD_EMITTER = 60f;



	protected bool __finishing ;
	protected float __tInterpo;
	protected float __dtFinishing;

	protected float[] __maxY;

	public YRTrailParticleManager(GameObject _modelObject, int _nbEmitters, float _lifetime) {

		__particleManager = new YRParticleManager(_modelObject, _nbEmitters, _lifetime);
			__emit = false ;
		__finishing = false;

		__maxY = new float[_nbEmitters];
	}
	
	public void reset()
	{

		__particleManager.reset();
		__emit = false ;
	}

	public void update (YRRiderCtrl _rider, YRWaveCtrl _waveCtrl, float _dt)
	{
		if (__emit)
		{
			// Compares whole 1/60 s ticks before and after adding _dt. For example, 0.015 plus
			// 0.005 moves from tick 0 to tick 1 and emits. A _dt that spans several ticks still
			// emits only once.
			int test0 = (int) (__currentDt * INV_DT_ADD_EMITTER);
			__currentDt +=_dt;
			int test1 = (int) (__currentDt * INV_DT_ADD_EMITTER);
			if (test1 != test0)
			{
				Vector3 faceRot = Vector3.zero;
				
				
				float power = 1;
				if (__finishing)
				{
					__dtFinishing+=_dt;
					if (__dtFinishing <=__tInterpo) {
						// Fade time advances only on emitting ticks. Example: _tInterpo 0.5 with
						// 0.2 elapsed gives power 0.6 and size 7.5. Once the fade is past its end,
						// this tick still emits at size 0.
						power = 1-(__dtFinishing / __tInterpo) ;
					}else{
						power = 0;
						__emit = false ;
						__finishing = false ;
					}
				}
				
				float sizeP = 12.5f * power;
				
				
				float rotYRider = _rider.getRotationY();
				
				int emitterId = __particleManager.emit(_rider.x, _rider.getWorldPosition(), sizeP, faceRot, rotYRider);
				// When getStateAndTime is at most 2, the ceiling is the wave's high point at the
				// rider's x converted to meters. Otherwise the ceiling is the rider's height.
				if (_rider.getStateAndTime() <= 2) {
				__maxY[emitterId] = _waveCtrl.getPtHigh(_rider.x).y * YRWaveDisplay.WORLD_TO_METERS ;
				}
				else
				{
					
					__maxY[emitterId] = _rider.getHeight();
				}
				
			}
		}
		
		
		
		// for each emitter
		for (int i = 0 ; i < __particleManager.getNbEmitters() ; i++)
		{
			Vector3 pos = __particleManager.getEmitterPosition (i)	;
			float newY = pos.y + PAS_REMONTEE*_dt;

			if (newY < __maxY[i])
			{
				float x = pos.x;

				Vector3 newPoint;
				newPoint = new Vector3();
				// The axes swap here: the emitter's z becomes world x and its x becomes world z,
				// both scaled from meters.
				newPoint.y = newY * YRWaveDisplay.METERS_TO_WORLD;
				newPoint.x = pos.z * YRWaveDisplay.METERS_TO_WORLD;
				newPoint.z = pos.x * YRWaveDisplay.METERS_TO_WORLD;
			


				if (x >= _waveCtrl.getMinX() && x < _waveCtrl.getMinX() + (YRWaveData.NB_COLUMNS-2) * _waveCtrl.__currentResol && newY >= 0.01f)
				{
					float waveY = 1000;
					if (pos.x != 0) {
						waveY = _waveCtrl.getPtHigh(pos.x).y * YRWaveDisplay.WORLD_TO_METERS;
					}
					if (newY <waveY) {
						YRFace3D face =_waveCtrl.getFace (x, newY*YRWaveDisplay.METERS_TO_WORLD) ;
						
						if (face != null) {

							// The fractional part of x times the resolution selects the position
							// within the face; 13.7, for example, gives 0.7. A negative face depth
							// keeps the x set above.
							float offset = x*_waveCtrl.__currentResol ;
							float factor = offset - (int) offset ; 
							
							
							float faceZ = (float) face.getZ(factor, newY*YRWaveDisplay.METERS_TO_WORLD ) ;
							if (faceZ >= 0)
							{
								
								newPoint.x = faceZ;
							}
						}
					}else{
						__particleManager.disableEmitter(i);
					}
						
					
				}
				else
				{
					newPoint.x = YRWaveDisplay.Z0 ;
					
				}
				
				__particleManager.translateEmitter (i, newPoint);
				
			}
			else
			{
				__particleManager.disableEmitter(i);
			}
		}
		
		
		
		
		float cutback = _rider.getCutbackCoef();
		__particleManager.update(_waveCtrl, _dt,cutback);
	}




	


	public void start ()
	{
		__emit=true;
		__currentDt = 0f;

		__finishing = false ;
	}
	
	public void stop()
	{
		
		__emit=false;
		__finishing = false ;
	}

	/// <summary>
	/// Does not clear __emit. Emission continues while update fades it, and update then stops it.
	/// </summary>
	public void stop (float _tInterpo)
	{
		__finishing = true ;
		__tInterpo = _tInterpo;
		__dtFinishing = 0;
	}
}
