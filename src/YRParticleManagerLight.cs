/*
 * Pools the particles of one ParticleEmitter as numbered slots. emit writes a particle at the next
 * slot in round-robin order, records the wave X it belongs to and starts its timer. update moves
 * each live slot's depth to follow the wave and frees it once its lifetime has passed. A timer of
 * -1 marks a free slot. The emitter is a copy of the given template, placed under the scene object
 * "Gerbes", which must exist.
 */
using UnityEngine;

public class YRParticleManagerLight
{
	protected GameObject emitter;

	protected ParticleEmitter __particlesEmitter;
	/// Number of emitters pooling available
	protected int __nbEmitters;

	/// We can recycle fast enough to use the same emitter twice ?
	/// In this case, we re-initialize it.
	protected int __nextEmitter;
	
	protected float __emitterLifetime;
	
	/// We record emit time for each emitter
	protected float[] __currentTime;
	
	/// Original X for each pt
	protected float[] __emitterX;

	Vector3 speed ;
	
	public YRParticleManagerLight(GameObject _firstObject, int _nbEmitters, float _lifetime)
	{
		__emitterLifetime = _lifetime;
		__nbEmitters = _nbEmitters;
		
		__particlesEmitter = new ParticleEmitter();
		
		__currentTime = new float[__nbEmitters];
		__emitterX = new float[__nbEmitters];

		GameObject parent = GameObject.Find ("Gerbes");
	
		emitter = (GameObject) Object.Instantiate(_firstObject);
		emitter.name = _firstObject.name + "_Copy";
		emitter.transform.parent = parent.transform;
		
		__particlesEmitter = emitter.GetComponent<ParticleEmitter>();
		for (int i = 0 ; i < __nbEmitters ; i++)
		{
			__currentTime[i] = -1 ;	
		}

		// The template is hidden after copying so that only the copy shows particles.
		_firstObject.SetActive(false);
		__nextEmitter = 0 ;
	}
	
	public void reset()
	{
		__nextEmitter = 0;
		__particlesEmitter.emit = false ;
		__particlesEmitter.ClearParticles();
		
		for (int i = 0 ; i < __nbEmitters ; i++)
		{
			__currentTime[i] = -1 ;	
		}
	}
	public void update(YRWaveCtrl _waveCtrl, float _dt, float _cutbackPercent = 0)
	{
		Particle[] particles = __particlesEmitter.particles ;
		for (int i = 0 ; i < __nbEmitters; i++)
		{
			if (__currentTime [ i ] != -1f)
			{
				Particle p = particles [ i ] ;
				float x = p.position.x ;
				float y = p.position.y ;
				float z ;
				
				// translation pour compenser le déplacement de la vague
				z = (_waveCtrl.getMinX() - __emitterX[i] +12) / _waveCtrl.__currentResol * 0.263f;

				// Cutback adds a shift scaled by the signed coefficient, stronger when it is
				// positive. With the numbers above and 0.5, the term is 6*0.025*0.5 = 0.075, so z
				// = 3.231. With -0.5 the term is 6*0.009*-0.5 = -0.027.
				if (_cutbackPercent != 0) {
					if (_cutbackPercent > 0) {
						z += -(__emitterX [ i ] - _waveCtrl.getMinX ()) / _waveCtrl.__currentResol * 0.025f * _cutbackPercent ;
					} else {
						z += -(__emitterX [ i ] - _waveCtrl.getMinX ()) / _waveCtrl.__currentResol * 0.009f * _cutbackPercent ;
					}
				}

				p.position = new Vector3 (x, y, z) ;
				particles [ i ] = p ;

				__currentTime [ i ] += _dt ;
				// An expired slot keeps its particle in the array; it is just no longer moved.
				if (__currentTime [ i ] >= __emitterLifetime)
				{
					__currentTime [ i ] = -1f ;
				}
			}
		}
		__particlesEmitter.particles = particles ;
	}



	
	public int emit(float _realX, Vector3 _worldCoords, float _power, Vector3 _faceRots, float _rotY)
	{
		int emitterId = __nextEmitter;
		// Slots are reused in turn. With 3 emitters the fourth call writes slot 0 again and
		// restarts its timer, even if that slot is still live.
		__emitterX [ __nextEmitter ] = _realX;
		
		
		Particle p;
		p = new Particle() ;
		p.position = _worldCoords;

		Particle[] particles = __particlesEmitter.particles ;
		// The array is grown so the slot index is valid, then the whole array is assigned back to
		// the emitter.
		if (emitterId >= particles.Length)
		{
			System.Array.Resize(ref particles, emitterId + 1);
		}
		particles [ emitterId ] = p ;
		__particlesEmitter.particles = particles ;
		 
		__currentTime[__nextEmitter] = 0;
		__nextEmitter++;
		if (__nextEmitter >= __nbEmitters)
		{
			__nextEmitter = 0;
		}
		
		return emitterId;
	}


	
	public void translateEmitter(int _index, Vector3 _position)
	{
	}



	public Vector3 getEmitterPosition(int _index)
	{
		return Vector3.one;
	}
	
	public int getNbEmitters()
	{
		return __nbEmitters;
	}

}
