/*
 * Drives the particle effects and bone transforms for a wave made of YRWaveData.NB_COLUMNS
 * columns. It reads vertex positions from a YRWaveMeshCtrl and pushes colors to the environment's
 * wave shader pilot. Construction finds the scene's particle objects by name and allocates the
 * per-column arrays. A caller then passes per-column state arrays to updateFoam, which sorts each
 * column into flags (foam, explosion, foam in barrel, lip-falling level), places foam start and
 * end depths between neighbours, and drives the shared light crest and explosion emitters before
 * passing every flag to the sound system. Spits run separately through startSpit, updateSpit and
 * stopSpitEmission on two emitters.
 */
using UnityEngine;
using System.Collections.Generic;

// This classe is the Wave Display 
// Main Barrel parameters with Internal Color, External Color
// Foams parameters
// colocated with the waveMesh classe who needs one bind of do it first because a classe code can not be launched some time for the 
// almost static classes.
public class YRWaveDisplay {
	/// <summary>
	/// Prefix added to most warnings logged here, so their log lines can be traced to this class.
	/// </summary>
	protected string TAG = "YRWaveDisplay - ";

	// Old conversion values
	private static float INV_3dot5 = (1f/3.5f);
		
	// Info about one bone
	public static float Z0;
	public static float Z0_METERS;
	
	// TEXTURES VIEW SIZE
	private static float INV_255 = (1f / 255f);

	// Transform and factor world meters
	public static float WORLD_TO_METERS = 2.5f;
	/// <summary>
	/// This is the reciprocal of WORLD_TO_METERS (0.4 × 2.5 = 1). Both are plain public statics, so
	/// changing one does not update the other. It scales the default crest direction and the foam
	/// height.
	/// </summary>
	public static float METERS_TO_WORLD = 0.4f;

	// Cretes Particles
	public static float CRETE_MIN_EMISSION = 3f;
	public static float CRETE_MAX_EMISSION = 50f;
	/// <summary>
	/// The HIGH and LOW crest speeds and forces are blended by lip-fall progress in
	/// updateFoamColomn: HIGH applies when the lip starts falling and LOW once progress reaches 1.
	/// </summary>
	public static float CRETE_SPEED_Y_HIGH = 1.5f;
	public static float CRETE_SPEED_Y_LOW = 2.5f;
	public static float CRETE_SPEED_X = 2f;
	public static float CRETE_SPEED_Z = -0.25f;
	public static float CRETE_FORCE_Y_HIGH = -0.5f;
	public static float CRETE_FORCE_Y_LOW = -3.5f;

	// Spits particules. Spit are the small bubbles that you can see in the tubes of blue waves rolling with lips. Example in YRWaveNormal1.8
	public static float SPIT_SPEED_X;
	/// <summary>
	/// Like SPIT_SPEED_X, this has no initializer, so both start at 0. Spit world velocity then has
	/// only a z component unless these are set from outside.
	/// </summary>
	public static float SPIT_SPEED_Y;
	/// <summary>
	/// updateSpit blends the z speed from DEB to FIN over the spit's lifetime, then multiplies it
	/// by the spit direction and scale.
	/// </summary>
	public static float SPIT_SPEED_Z_DEB = -25f;
	public static float SPIT_SPEED_Z_FIN = -20f;
	/// <summary>
	/// The *_MAX emission values apply at full strength (fade coefficient 1) and the *_MIN ones as
	/// the fade reaches 0.
	/// </summary>
	public static float SPIT_MIN_EMISSION_MAX = 100f;
	public static float SPIT_MAX_EMISSION_MAX = 150f;
	public static float SPIT_MIN_EMISSION_MIN = 0f;
	public static float SPIT_MAX_EMISSION_MIN = 0f;
	/// <summary>
	/// The fraction of the spit's length, at its end, during which size and emission fade out; 0.5
	/// means the last half.
	/// </summary>
	public static float SPIT_T_DIMINUTION_EMISSION = 0.5f;
	/// <summary>
	/// updateSpit multiplies this by the spit direction and scale to get the z force on the spit
	/// animator.
	/// </summary>
	public static float SPIT_FORCE_Z = 10f;
	public static float SPIT_MIN_SIZE_MIN = 0f;
	public static float SPIT_MIN_SIZE_MAX = 0.2f;
	public static float SPIT_MAX_SIZE_MIN = 0f;
	public static float SPIT_MAX_SIZE_MAX = 0.3f;

	// Mousse tube
	public static float MOUSSESTUBE_MIN_ENERGY = 0.25f;
	/// <summary>
	/// Both energies are multiplied by the distance from bone 28 to the highest bone. Since they
	/// are equal, tube particle lifetime has no spread.
	/// </summary>
	public static float MOUSSESTUBE_MAX_ENERGY = 0.25f;
	/// <summary>
	/// Multiplied by the x and y offsets between two bones to give the tube emitter's world
	/// velocity.
	/// </summary>
	public static float MOUSSESTUBE_SPEED_X = 1.4333334f * 2f;
	public static float MOUSSESTUBE_SPEED_Y = 1.4666667f;

	// Mousse 
	public static float MOUSSES_MIN_EMISSION = 30f;
	/// <summary>
	/// Scaled by the soft-capped area coefficient xyCoef in updateFoamColomn.
	/// </summary>
	public static float MOUSSES_MAX_EMISSION = 40f;

	// members
	protected YRWaveMeshCtrl __waveMesh;

	// Crests animation parameters
	protected YRCrestsParticlesParams __crestsParams;
	/// <summary>
	/// Only the light crest emitter is used for emission; the transform is stored alongside it.
	/// </summary>
	protected Transform __lightCretesTransform;
	protected ParticleEmitter __lightCretesEmitter;
	/// <summary>
	/// Scratch values that UpdateExplosions overwrites on each call. They keep their last values
	/// between calls.
	/// </summary>
	public ParticleEmitter tmpEmitter;
	public Vector3 tmpVec3;
	/// <summary>
	/// The last point chosen for crest emission. It is overwritten on each lip-falling call.
	/// </summary>
	protected Vector3 crestsWorldEmissionPosition;
	
	// Explosion animation parameters
	protected YRExplosionsParticlesParams __explosionsParams;
	protected Transform __lightExplosionTransform;
	protected ParticleEmitter __lightExplosionEmitter;
	protected Vector3 explosionsWorldEmissionPosition;
	
	// USEFULL
	protected YRParticlesHolder __particlesHolder;
	/// <summary>
	/// Column positions that drawState reads. InitParticles allocates them as zero vectors, and
	/// nothing shown assigns them.
	/// </summary>
	protected Vector3[] __columns;

	// FOAMS
	protected GameObject[] __mousses;
	/// <summary>
	/// Per-column slots with NB_COLUMNS entries. They are accessed through __indexFoamCube rather
	/// than by column number.
	/// </summary>
	protected ParticleEmitter[] __moussesParticlesEmitter;
	protected GameObject[] __voile;
	protected ParticleEmitter[] __voileParticlesEmitter;
	protected ParticleAnimator[] __voileParticlesAnimator;
	
	// SECOND FOAM from growing and lippng tube
	protected GameObject[] __moussesTube;
	protected ParticleEmitter[] __moussesTubeParticlesEmitter;

	/// <summary>
	/// Foam depth limits along z: a start for the first foamed column of a run, and an end for the
	/// last one.
	/// </summary>
	protected float[] __xFoamStart;
	protected float[] __xFoamEnd;
	protected bool[] __isFoamInBarrel;
	protected bool[] __isFoam;
	/// <summary>
	/// Lip level per column: 1 while state is in [3, 5], 2 between VRAIES_CRETES_RND_MAX and 3, 0
	/// above 5 with positive flattening, and -1 below. Above 5 with zero flattening, the previous
	/// value is kept.
	/// </summary>
	protected int[] __isLipFalling;
	/// <summary>
	/// True exactly when the column's state is above 5, as set by updateFoam.
	/// </summary>
	protected bool[] __isExplo;
	
	// CRETES
	protected GameObject[] __cretes;
	protected ParticleEmitter[] __cretesParticlesEmitter;

	// EXPLOSION
	protected GameObject[] __explosions;
	protected ParticleEmitter[] __explosionsParticlesEmitter;
	protected ParticleAnimator[] __explosionsParticlesAnimator;

	// FOAM INDEX for emitters pool
	protected int[] __indexFoamCube;

	// SPIT
	protected GameObject[] __spits;
	protected ParticleEmitter[] __spitsParticlesEmitter;
	protected ParticleAnimator[] __spitsParticlesAnimator;
	
	/// <summary>
	/// The shader pilot that receives SetParams colors and supplies the default colors used on
	/// reset.
	/// </summary>
	protected YRWaveShaderPilot __wave;

	// Constructor from WaveMesh
	public YRWaveDisplay( YRWaveMeshCtrl _waveMesh ) {
		// A null mesh only logs a warning. Construction continues and the field stays null, which
		// the bone getters dereference.
		if( _waveMesh == null ){
			Debug.LogWarning("Wave Mesh null initialiser avant de lancer le display");
		}
		
		__waveMesh = _waveMesh;
		
		// init lip thickness attenutation parameters array
		YRLipThicknessCoef.Init();

		// one part owner of all barrel shaders features
		__wave = YREnvironment.Instance.waveShader;

		// InitParticles needs YREnvironment.Instance and the named scene objects to exist when the
		// constructor runs.
		InitParticles( );
	}

	// Constructor with YRWaveMeshCtrl initialisation in another step.
	public YRWaveDisplay() {

		// init lip thickness attenutation parameters array
		YRLipThicknessCoef.Init();

		// The mesh is not set here, so the bone getters have no vertices to read until __waveMesh
		// is assigned.
		__wave = YREnvironment.Instance.waveShader;

		// Allocates the same arrays and does the same scene lookups as the other constructor.
		InitParticles();
	}
	
	//======================================================================
	// UPDATE 
	//======================================================================
	
	/**
	 * Update tube and foam position
	 */
	public void updateWave( float[] _hollows, float[] _heights, int[] _states, float[] _time ) {

		// Update colomns
		for ( int i=0 ; i < YRWaveData.NB_COLUMNS ; i++ ) {


			// Access to the right colomn in the hollow, height and state array
			float hCol = _hollows[i];
			// All four arrays are read from 0 to NB_COLUMNS-1, so each needs at least NB_COLUMNS
			// entries. Values go to updateColomn in the order hollow, height, state, time.
			float heightCol = _heights[i];
			float tCol = _time[i];
			int stateCol = _states[i];

			// update the bones
			updateColomn(i,hCol,heightCol,stateCol,tCol);			
		}
	}
	
	/**
	 * Reset wave display
	 */
	public void reset (){
		// init emitters
		for ( int i=0 ; i < YRWaveData.NB_COLUMNS ; i++ ) {
			// indices de mousse
			__indexFoamCube[i] = i;
		}

		// remove trails wave 
		__spitsParticlesEmitter[0].emit = false;
		// Resetting __indexFoamCube maps each column back to its own slot, undoing the shifts that
		// updateFoam builds up. Stopping emission only blocks new spit particles; ClearSpits below
		// removes those still alive.
		__spitsParticlesEmitter[1].emit = false;
		
		// Reset cretes emisision
		__lightCretesEmitter.ClearParticles();
		// Clearing the shared crest and explosion emitters removes particles left from before the
		// reset. The default colors are then pushed back to the environment.
		__lightExplosionEmitter.ClearParticles();

		// Nettoye les spits
		ClearSpits();
		
		// REINIT DEFAULT COLORS
		YREnvironment.Instance.SetWaveColors( __wave.GetMainColor(), __wave.GetReflectColor() );
	}
	
	
	//======================================================================
	// SETTERS
	//======================================================================
	
	public void SetParams( List<YRWaveParam> _params) {

		// Only parameters whose type is "color" are used; all others are skipped.
		foreach ( YRWaveParam param in _params) {

			if ( param.type.Equals("color") ) {

				// interpretattion de la couleur
				string r = param.val.Substring(0,2);
				// val must start with six hex digits in red-green-blue order. For example,
				// "FF8000" gives 255, 128 and 0. A shorter string makes Substring throw, and
				// non-hex text makes Parse throw.
				int rInt = System.Int32.Parse(r, System.Globalization.NumberStyles.HexNumber);
				string g = param.val.Substring(2,2);
				int gInt = System.Int32.Parse(g, System.Globalization.NumberStyles.HexNumber);
				string b = param.val.Substring(4,2);
				int bInt = System.Int32.Parse(b, System.Globalization.NumberStyles.HexNumber);

				// recalcul normalise de la couleur
				float _r = rInt * INV_255;
				// Each channel is scaled into 0–1; for example, 128 × INV_255 ≈ 0.502.
				float _g = gInt * INV_255;
				float _b = bInt * INV_255;
				float a = 255f;

				// cree la couleur
				Color col = new Color (_r, _g, _b, a);

				// applique la couleur
				__wave.SetColor( param.name, col );
			}
		}
	}
	
	//======================================================================
	// WAVE MESH SHUNT CALLBACK WRAPPING METHODS
	//======================================================================
	
	public void DisableWaveDisplay() {
		Debug.Log("Disable Wave");
		// Delegates to the particles holder found by InitParticles.
		__particlesHolder.DisableParticles();
	}

	//======================================================================
	// BASIC METHODS
	//======================================================================
	
	// Draw Hollow states
	public void drawState(int _numColumn, float _state ){
		// The state is compared exactly with -1 for a short blue ray of 5 units. Anything else up
		// to 4 gives a yellow ray of 10, and above 4 a red one. For example, -0.5 and 2.5 are
		// yellow, and 4.1 is red.
		if ( _state == -1f ){
			Debug.DrawRay(__columns[_numColumn], Vector3.up*5f, Color.blue);					
		} else if ( _state <= 4f  ){
			Debug.DrawRay(__columns[_numColumn], Vector3.up*10f, Color.yellow);			
		} else {
			Debug.DrawRay(__columns[_numColumn], Vector3.up*10f, Color.red);				
		}
	}
	
	// OLD COEFS POSIITOIN MODIFICATION INIT
	protected void initBones(){
		// Only logs a warning.
		Debug.LogWarning(TAG + "init bones shunted");
	}
	
	/**
	 * Resize a Bone with the translate and scale info.
	 */
	public Vector3 updateBone( int _numColomn, int _numBone, float _currentScaleX, float _currentScaleY, float _trX, float _trY, float _lipThickness ) {

		// each bone of the column sits at its translate from the bone before it, its parent
		GameObject bone = GameObject.Find( "c0" + _numColomn + "_joint" + _numBone );
		// The joint is looked up by name on each call; column 3, bone 7 gives "c03_joint7". If no
		// object is found, the position step is skipped, but the scale is still computed and
		// returned.
		if ( bone != null ) {
			bone.transform.localPosition = new Vector3( _trX, _trY, 0f );
		}

		// OLD IMPLEMENTAITON
		Vector3 scale = YRWaveData.GetScaleFromTranslate( _trX, _trY );
		// The lip-thickness factor is 1 + coef × (thickness − 1). A thickness of 1 leaves the
		// scale unchanged; coef 0.5 with thickness 2 gives × 1.5.
		scale.x *= _currentScaleX * (1 + YRLipThicknessCoef.THICKNESS_COEFS_X[_numBone] * ( _lipThickness - 1 ));
		scale.y *= _currentScaleY * (1 + YRLipThicknessCoef.THICKNESS_COEFS_Y[_numBone] * ( _lipThickness - 1 ));

		return scale;
	}
	
	// Get X Bone
	public float getXBone( int _numColumn, int _numBone ){
		// Vertices are stored column after column, __nbLines per column. With 40 lines, column 2,
		// bone 5 is index 85.
		return __waveMesh.__vertices[ _numColumn * __waveMesh.__nbLines + _numBone ].x;
	}

	// Get Y Bone
	public float getYBone( int _numColumn, int _numBone ){
		return __waveMesh.__vertices[ _numColumn * __waveMesh.__nbLines + _numBone ].y;
	}
	
	// Get Z Bone
	public float getZBone( int _numColumn, int _numBone ){
		return __waveMesh.__vertices[ _numColumn * __waveMesh.__nbLines + _numBone ].z;
	}
	
	// Get position Bone
	public Vector3 getPositionBone( int _numColumn, int _numBone ){
		// Unlike the three single-axis getters, this asks the mesh for the position instead of
		// indexing its vertex array here.
		return __waveMesh.GetVerticePosition( _numColumn, _numBone );		
	}

	public int getHighestBone( float _hollow ) {
		int numBone;
		// The integer part selects the hollow table entry and the fraction blends with the next
		// entry. The weighting puts coeffHollow on the next entry, and adding 0.5 before
		// truncating rounds to the nearest bone.
		int numHollow = (int)_hollow;
		float coeffHollow = _hollow - numHollow;
		// Example: _hollow 1.25 with table entries 10 and 14 gives 0.75×10 + 0.25×14 + 0.5 = 11.5,
		// which truncates to 11.
		if ( numHollow < YRWaveData.NB_HOLLOW - 1 ) {
			numBone = (int) ( 
				( 1f - coeffHollow ) * YRWaveCtrl.BONES_HOLLOW[numHollow] 
				+ coeffHollow * YRWaveCtrl.BONES_HOLLOW[numHollow + 1] 
				+ 0.5f
			);
		} else {
			// For the last table entry there is no neighbour to blend, so that entry is rounded
			// alone. _hollow must stay below NB_HOLLOW to remain inside the table.
			numBone = (int) ( YRWaveCtrl.BONES_HOLLOW[numHollow] + 0.5f ) ;
		}
		return numBone;
	}
	
	//======================================================================
	//PARTICULES
	//======================================================================
	
	// Init common particles handling
	private void InitParticles() {

		// Simple arrays init 
		// Derivative values
		__columns			= new Vector3[YRWaveData.NB_COLUMNS];

		// Particules init
		// Foam
		__mousses			= new GameObject[YRWaveData.NB_COLUMNS];
		// Every per-column array is sized NB_COLUMNS. The updates index them directly by column or
		// through __indexFoamCube.
		__moussesParticlesEmitter = new ParticleEmitter[YRWaveData.NB_COLUMNS];
		__voile				= new GameObject[YRWaveData.NB_COLUMNS];
		__voileParticlesEmitter = new ParticleEmitter[YRWaveData.NB_COLUMNS];
		__voileParticlesAnimator = new ParticleAnimator[YRWaveData.NB_COLUMNS];

		// Crests init
		__cretes			= new GameObject[YRWaveData.NB_COLUMNS];
		__cretesParticlesEmitter = new ParticleEmitter[YRWaveData.NB_COLUMNS];

		// Explosions init
		__explosions		= new GameObject[YRWaveData.NB_COLUMNS];
		__explosionsParticlesEmitter = new ParticleEmitter[YRWaveData.NB_COLUMNS];
		__explosionsParticlesAnimator = new ParticleAnimator[YRWaveData.NB_COLUMNS];

		// Tube mousse init
		__moussesTube 		= new GameObject[YRWaveData.NB_COLUMNS];
		__moussesTubeParticlesEmitter = new ParticleEmitter[YRWaveData.NB_COLUMNS];
		
		// State foam init
		__xFoamStart		= new float[YRWaveData.NB_COLUMNS];
		__xFoamEnd			= new float[YRWaveData.NB_COLUMNS];
		__isFoam			= new bool[YRWaveData.NB_COLUMNS];
		__isFoamInBarrel	= new bool[YRWaveData.NB_COLUMNS];
		__isExplo			= new bool[YRWaveData.NB_COLUMNS];
		__isLipFalling		= new int[YRWaveData.NB_COLUMNS];
		__indexFoamCube		= new int[YRWaveData.NB_COLUMNS];
		
		// Some particles test with crests over tube
		GameObject particlesHolder = GameObject.Find("Particles/Particules");
		// Each missing object here only logs a warning. Later lines still dereference the result.
		if(particlesHolder == null){
			Debug.LogWarning(TAG+"Particules folder not found !");	
		}

		// locate the particles holder component
		__particlesHolder = particlesHolder.GetComponent<YRParticlesHolder>();
		// The holder component is needed by DisableWaveDisplay.
		if ( __particlesHolder == null ) {
			Debug.LogWarning(TAG + "Particules Holder not found !");
		} 

		// Some particles test with crests over tube
		GameObject surfaceFoam = GameObject.Find("Particules_Mousses");
		if(surfaceFoam == null){
			Debug.LogWarning(TAG+"Particules_Mousses not found !");			
		}
		
		// Some particles test with crests lipping
		GameObject lipFoam = GameObject.Find("Particules_Cretes");
		if (lipFoam == null) {
			Debug.LogWarning(TAG + "Particules_Cretes not found !");			
		}
		
		// Some particles test with crests over tube
		GameObject explosion = GameObject.Find("Particules_Explosion");
		if(explosion == null){
			Debug.LogWarning(TAG+"Particules_Explosion not found !");			
		}
		
		// Some particles test with crests over tube
		GameObject tubeFoam = GameObject.Find("Particules_MoussesTube");
		if(tubeFoam == null){
			Debug.LogWarning(TAG+"Particules_MoussesTube not found !");			
		}
		
		// init Spit
		InitSpitParticles();
		
		//crestes
		__crestsParams = new YRCrestsParticlesParams();
		GameObject LightCretes = GameObject.Find("Environment/LightCretes");
		if(LightCretes == null){
			Debug.LogWarning(TAG+"LightCretes not found !");			
		}
		// The light crest emitter is the single emitter UpdateCrests drives for every column.
		__lightCretesTransform = LightCretes.transform;
		__lightCretesEmitter = LightCretes.GetComponent<ParticleEmitter>();
		
		
		//explosions
		__explosionsParams = new YRExplosionsParticlesParams();
		GameObject LightExplosions = GameObject.Find("Environment/WaveParticles/LightExplosions");
		if(LightExplosions == null){
			Debug.LogWarning(TAG+"LightExplosions not found !");			
		}
		__lightExplosionTransform = LightExplosions.transform;
		// The light explosion emitter is likewise shared by all columns in UpdateExplosions.
		__lightExplosionEmitter = LightExplosions.GetComponent<ParticleEmitter>();
		
		// nettoyage des particles
		surfaceFoam.SetActive(false);
		lipFoam.SetActive(false);
		explosion.SetActive(false);
		tubeFoam.SetActive(false);
	}

	// Spit off the lip
	private void InitSpitParticles( ) {
		// There are exactly two spit slots; callers pass 0 or 1 as _numSpit.
		__spits = new GameObject[2];
		__spitsParticlesAnimator = new ParticleAnimator[2];
		__spitsParticlesEmitter = new ParticleEmitter[2];
		
		__spits[0] = GameObject.Find("Particules_Spit_1");
		__spitsParticlesAnimator[0] = __spits[0].GetComponent<ParticleAnimator>();
		__spitsParticlesEmitter[0] = __spits[0].GetComponent<ParticleEmitter>();
		// Emission stays off until startSpit turns it on.
		__spitsParticlesEmitter[0].emit = false;
		
		__spits[1] = GameObject.Find("Particules_Spit_2");
		__spitsParticlesAnimator[1] = __spits[1].GetComponent<ParticleAnimator>();
		__spitsParticlesEmitter[1] = __spits[1].GetComponent<ParticleEmitter>();
		__spitsParticlesEmitter[1].emit = false;
	}

	public void startSpit( int _numSpit, float _x, int _numColomn, int _bone, YRSpit _spit) {
		// The object is reactivated in case it was inactive, and emission starts.
		__spits[_numSpit].SetActive(true);
		__spitsParticlesEmitter[_numSpit].emit = true;
		
		Vector3 barrelPosition = getPositionBone( _numColomn, _bone );
		Vector3 boatPosition = getPositionBone( _numColomn, 28 );
		// The spit's size comes from the distance between the given bone and bone 28 of the same
		// column.
		float _scale = Vector3.Distance( barrelPosition, boatPosition );
		// x is weighted 60/40 toward the given bone, y is the midpoint, and z comes from bone 28.
		// For example, x values of 10 and 5 give 8.
		__spits[_numSpit].transform.position = new Vector3( barrelPosition.x * 0.6f + boatPosition.x * 0.4f, barrelPosition.y * 0.5f + boatPosition.y * 0.5f, boatPosition.z );
		// Only the x scale follows the distance (0.4 × distance). updateSpit later reads it back
		// as its scale.
		__spits[_numSpit].transform.localScale = new Vector3( _scale * 0.4f, 0.25f, 0.2f );
		YRSummerSound.Instance.Wave_Spit( __spits[_numSpit].transform, _spit );
	}

	/// <summary>
	/// Existing particles live on; only new emission stops.
	/// </summary>
	public void stopSpitEmission( int _numSpit ) {
		__spitsParticlesEmitter[_numSpit].emit = false;
	}

	public void updateSpit( int _numSpit, YRSpit _spit) {
		// Reads back the scale that startSpit stored, 0.4 × bone distance.
		float _scale = __spits[_numSpit].transform.localScale.x;
		Vector3 _position = __spits[_numSpit].transform.position;
		
		// Moves back along z by NB_COL_DECAL × 0.263 on each call, so the offset keeps adding up
		// while NB_COL_DECAL is non-zero.
		__spits[_numSpit].transform.position = new Vector3( _position.x, _position.y, _position.z - YRCameraCtrl.NB_COL_DECAL * 0.263f );
		// Lifetime progress, capped at 1. For example, dt 2 and length 4 give 0.5.
		float coeff = _spit.dt / _spit.length;
		coeff = Mathf.Min( coeff, 1f );
		// At progress 0.5 the speed is -22.5. The sign flips with direction, and the result is
		// multiplied by the scale.
		float speedZ = SPIT_SPEED_Z_DEB * (1f - coeff) + SPIT_SPEED_Z_FIN * coeff;
		speedZ *= _spit.direction;
		__spitsParticlesEmitter[_numSpit].worldVelocity = new Vector3( SPIT_SPEED_X, SPIT_SPEED_Y, speedZ * _scale );
		// With a factor of 0.5, the fade starts halfway through. For length 4 and dt 3, coeff = (4
		// − 3) / 2 = 0.5.
		if ( _spit.dt >= _spit.length - SPIT_T_DIMINUTION_EMISSION * _spit.length ){
			// coeff diminution des emissions
			coeff = (_spit.length-_spit.dt) / ( SPIT_T_DIMINUTION_EMISSION * _spit.length);
		} else {
			coeff = 1f;
		}
		ParticleEmitter surPart = __spitsParticlesEmitter[ _numSpit ];
		// Sizes and emission are blended by the fade coefficient, and emission is also multiplied
		// by the scale. For example, coeff 0.5 and scale 2 give minEmission (100 × 0.5) × 2 = 100.
		surPart.minSize = SPIT_MIN_SIZE_MAX * coeff + SPIT_MIN_SIZE_MIN * (1f - coeff);
		surPart.maxSize = SPIT_MAX_SIZE_MAX * coeff + SPIT_MAX_SIZE_MIN * (1f - coeff);
		surPart.minEmission = ( SPIT_MIN_EMISSION_MAX * coeff + SPIT_MIN_EMISSION_MIN * (1f - coeff) ) * _scale;
		surPart.maxEmission = ( SPIT_MAX_EMISSION_MAX * coeff + SPIT_MAX_EMISSION_MIN * (1f - coeff) ) * _scale;		
		// The z force follows the direction and scale, so it pushes along the same axis as the z
		// velocity.
		__spitsParticlesAnimator[ _numSpit ].force = new Vector3( 0, 0, SPIT_FORCE_Z * _spit.direction * _scale );
	}
	
	/// <summary>
	/// Removes live particles from both spit emitters without changing their emit flags.
	/// </summary>
	public void ClearSpits() {
		__spitsParticlesEmitter[0].ClearParticles();
		__spitsParticlesEmitter[1].ClearParticles();
	}

	public void updateFoam( float[] _stateAndTimes, float[] _hollows, float[] _heights, float[] _flatteningCoefs, float[] _exploCoefs, float[] _lipThickness ) {

		// Update number of Colomn with camera moving
		if( YRCameraCtrl.NB_COL_DECAL != 0 ){
			for (int i=0 ; i < YRWaveData.NB_COLUMNS ; i++) {
				
				// Example with 20 columns: index 0 with an offset of 1 gives -1, which becomes
				// slot 19; index 19 with an offset of -1 gives 20, which becomes 0.
				int indFoam = __indexFoamCube[i] - YRCameraCtrl.NB_COL_DECAL;
				if( indFoam < 0 ){
					indFoam = YRWaveData.NB_COLUMNS - 1;
				} else if( indFoam >= YRWaveData.NB_COLUMNS ){
					indFoam -= YRWaveData.NB_COLUMNS;
				}
				
				// Index of Foam per column
				__indexFoamCube[i] = indFoam;
			}	
		}
		
		// get detailed descriptors in case :
		// - foam part start with the first wave column, 
		// - foam part finish into an internal wave column
		Vector3 Pt1, Pt2;
		// Bone 31 supplies each column's foam depth. dx is the z step from column 0 to column 1
		// and is used as the step for every column.
		Pt2 = getPositionBone( 0, 31 );
		Vector3 ptImpact;
		float dx = getPositionBone( 1, 31).z - Pt2.z;
		// Column 0 is classified before the loop, because the loop reads the previous column's
		// flags. The branches check the state above 5, then from 3, then from
		// VRAIES_CRETES_RND_MAX, in that order.
		if ( _stateAndTimes[0] > 5 ) {
			
			// Column 0 has no previous column, so its foam starts 0.1 before its own z with no
			// blending.
			__xFoamStart[0] = Pt2.z - 0.1f;
			
			__isFoam[0] = true;
			__isExplo[0] = true;
			__isFoamInBarrel[0] = true;
			
			// Positive flattening sets lip level 0, and above 0.1 it also removes barrel foam.
			// With zero flattening, the lip level keeps its previous value.
			if ( _flatteningCoefs[0] > 0f ) {
				__isLipFalling[0] = 0;
				
				if (_flatteningCoefs[0] > 0.1f)
					__isFoamInBarrel[0] = false;
				
			}
		} else if ( _stateAndTimes[0] >= 3 ) {
			// A state from 3 to 5 means a falling lip, with no foam or explosion.
			__isLipFalling[0] = 1;
			__isFoam[0] = false;
			__isExplo[0] = false;
			__isFoamInBarrel[0] = false;
		} else if ( _stateAndTimes[0] >= __crestsParams.VRAIES_CRETES_RND_MAX ) {
			__isLipFalling[0] = 2;
			__isFoam[0] = false;
			__isExplo[0] = false;
			__isFoamInBarrel[0] = false;
		} else {
			__isFoam[0] = false;
			__isLipFalling[0] = -1;
			__isExplo[0] = false;
			__isFoamInBarrel[0] = false;
		}

		// Update columns
		for (int i=1; i < YRWaveData.NB_COLUMNS; i++) {
			// Pt1 holds the previous column's bone-31 position and Pt2 the current one.
			Pt1 = Pt2;
			Pt2 = getPositionBone( i, 31 );

			// The flags set here are read as __isFoam[i - 1] in the next iteration, so the columns
			// must be processed in order.
			if ( _stateAndTimes[i] > 5 ) {
				
				// Activate all particules
				__isExplo[i] = true;
				__isFoam[i] = true;
				__isFoamInBarrel[i] = true;
				if ( _flatteningCoefs[i] > 0f ) {
					__isLipFalling[i] = 0;
					
					if (_flatteningCoefs[i] > 0.1f)
						__isFoamInBarrel[i] = false;
				}
				
				// if previous column isn't foamed, then foam starts on the current column
				if (!__isFoam[i - 1]) {
					// The start reaches back toward the previous column as that column's state
					// rises. For example, with dx 1 and coef 0.5, the start is Pt2.z - 0.55.
					float coef = _stateAndTimes[i-1] / (YRWaveData.NB_POSES - 1);
					if (coef > 1) coef = 1f;
					__xFoamStart[i] = Pt2.z - 0.1f - (dx-0.1f) * coef;
				
				// if not, the foam part is already on the barrel
				} else {
					// the foam on the barrel ends on the current column
					__xFoamEnd[i-1] = Pt1.z + 0.1f;

					// init for the next foam
					__xFoamStart[i] = Pt2.z - 0.1f;
				}
			
				
			} else if ( _stateAndTimes[i] >= 3 ) {
				
				// Lip is falling
				__isLipFalling[i] = 1;
				// Foam, explosion and barrel flags are cleared for this lip-falling column.
				__isFoam[i] = false;
				__isExplo[i] = false;
				__isFoamInBarrel[i] = false;
				
			} else if ( _stateAndTimes[i] >= __crestsParams.VRAIES_CRETES_RND_MAX ) {
				
				// Lip isn't falling
				__isLipFalling[i] = 2;
				// Level 2 marks a state between VRAIES_CRETES_RND_MAX and 3.
				__isFoam[i] = false;
				__isExplo[i] = false;
				__isFoamInBarrel[i] = false;
				
			} else {
				__isFoam[i] = false;
				__isExplo[i] = false;
				__isLipFalling[i] = -1;
				__isFoamInBarrel[i] = false;

				// if previous was foamed, then foam ends on this column
				if (__isFoam[i - 1]) {
					float coef = _stateAndTimes[i] / (YRWaveData.NB_POSES - 1);
					if (coef > 1) coef = 1f;

					// the foam on the barrel ends on the current column
					__xFoamEnd[i-1] = Pt1.z + 0.1f + (dx-0.1f) * coef;
				}
			}

			// Update
			ptImpact = getPositionBone( i-1, __crestsParams.BONE_CRETES );
			UpdateCrests( i - 1, ptImpact, Pt1, _stateAndTimes[i-1], _hollows[i-1], _heights[i-1], _flatteningCoefs[i-1], _exploCoefs[i-1], _lipThickness[i-1]);
			UpdateExplosions( i - 1, ptImpact, Pt1, _stateAndTimes[i-1], _hollows[i-1], _heights[i-1], _flatteningCoefs[i-1], _exploCoefs[i-1], _lipThickness[i-1]);
		}
		
		// Sound receives every column's flags only after the whole pass.
		YRSummerSound.Instance.Wave_Update( YRWaveData.NB_COLUMNS, __isFoam, __isExplo, __isLipFalling, __isFoamInBarrel, _hollows, _heights, _lipThickness );
	}
		
	protected void UpdateCrests( int _numColomn, Vector3 ptImpact, Vector3 _oldPtImpact, float _stateAndTime, float _hollow, float _height, float _flatteningCoef, float _exploCoef, float _lipThickness ) {
		// Covers lip levels 1 and 2.
		if ( __isLipFalling[_numColomn] >= 1 ) {
			
			// Progress from VRAIES_CRETES_RND_MAX to state 5, capped at 1. With RND_MAX 1 and
			// state 3, it is (3 − 1) / 4 = 0.5.
			float coef = ( _stateAndTime - __crestsParams.VRAIES_CRETES_RND_MAX ) / ( 5 - __crestsParams.VRAIES_CRETES_RND_MAX );
				coef = Mathf.Min(coef, 1f);
			// The default direction applies to the last column, which has no neighbour to aim at.
			Vector3 _dir = Vector3.right * METERS_TO_WORLD;
			int _nextCol = _numColomn+1;
			if(_nextCol <= YRWaveData.NB_COLUMNS-1){
				Vector3 _nextPtImpact = getPositionBone( _nextCol, __crestsParams.BONE_CRETES );
				// The direction runs from this column's crest bone to the next one's, and emission
				// starts at this column's point.
				_dir = _nextPtImpact - ptImpact;
				
				// Move particles emitter
				crestsWorldEmissionPosition = ptImpact;

				
			} else {
				
				// Position of cretes
				Vector3 _nextPtImpact = ptImpact;
				crestsWorldEmissionPosition = _nextPtImpact;
			
				
			}

			// Set lip particles features
			
			// size and spread
			float _thicknessCoef = Mathf.Pow( _lipThickness, 0.35f );

			// Before the halfway point, sizes blend from DEB to FIN. After it, the FIN sizes are
			// widened by 1.1 and 1.5. Thickness scales sizes by thickness^0.35; for example, 2
			// gives about 1.27.
			if (coef < 0.5f) {
				__lightCretesEmitter.minSize = Mathf.Lerp( __crestsParams.VRAIES_CRETES_SIZE_MIN_DEB * _thicknessCoef,
				                                     __crestsParams.VRAIES_CRETES_SIZE_MIN_FIN * _thicknessCoef, coef );
			    __lightCretesEmitter.maxSize = Mathf.Lerp( __crestsParams.VRAIES_CRETES_SIZE_MAX_DEB * _thicknessCoef,
			                                     __crestsParams.VRAIES_CRETES_SIZE_MAX_FIN * _thicknessCoef, coef );
			} else {
			    __lightCretesEmitter.minSize = __crestsParams.VRAIES_CRETES_SIZE_MIN_FIN * _thicknessCoef * 1.1f;
			    __lightCretesEmitter.maxSize = __crestsParams.VRAIES_CRETES_SIZE_MAX_FIN * _thicknessCoef * 1.5f;
			}
			
			// TEST CRETES OFFSET
			__lightCretesEmitter.minEnergy = 0f;
			__lightCretesEmitter.maxEnergy = 1.0f;

			// The velocity follows the crest slope. For dir (1, 0.5, 0) it becomes (-1.5, -1.5,
			// -1.5). One particle is then emitted at a random point along dir, with a random size
			// between min and max, rotation 0–365 and lifetime 2.
			float distX = Mathf.Abs( _dir.y );
			Vector3 velocity = Vector3.left * (  _dir.x + distX ) // SPREAD WIDTH PARAMS
				+ Vector3.up * distX * -3f // UP blow like wind
				+ Vector3.back * _dir.y * 3f; // BOOST experience 

			// Emission
			__lightCretesEmitter.Emit( crestsWorldEmissionPosition + _dir * Random.value,
			                          velocity,
			                          Mathf.Lerp(__lightCretesEmitter.minSize, __lightCretesEmitter.maxSize, Random.value),
			                          1f, 
			                          Color.white, 
			                          Random.value * 365,
			                          2f );
			
		}
		
		// Emission is turned off only for levels 0 and -1; levels 1 and 2 leave the flag
		// unchanged.
		if ( __isLipFalling[_numColomn] == 0 ) {
			// SORTIE DE LA CAMERA AVEC LES PARTICULES CELA MARCHE ENCORE !!!
			__lightCretesEmitter.emit = false;
		} else if ( __isLipFalling[_numColomn] == -1 ) {
			__lightCretesEmitter.emit = false;
		}
		
		
	}
	
	protected void UpdateExplosions( int _numColomn, Vector3 ptImpact, Vector3 _oldPtImpact, float _stateAndTime, float _hollow, float _height, float _flatteningCoef, float _exploCoef, float _lipThickness ) {

		// explosion
		if ( __isExplo[_numColomn] ) {
			
			// Explosions emit from the crest-bone impact point of the column.
			explosionsWorldEmissionPosition = ptImpact;

			// Set explosion particles features			
			tmpEmitter = __lightExplosionEmitter;
			// The explosion coefficient blends the y speed from EXPLO_SPEED_Y_DEB at 0 to
			// EXPLO_SPEED_Y_FIN at 1.
			float coef = _exploCoef;
			float coefInv = 1 - coef;

			// Maps hollow 0 to 0.5 and hollow 1 to 1.
			float coef_hollow = 0.5f + _hollow * 0.5f;
			float _speedY = __explosionsParams.EXPLO_SPEED_Y_DEB * coefInv + __explosionsParams.EXPLO_SPEED_Y_FIN * coef;
			// For example, a blended speed of 2, height 3 and hollow 1 give 2 × 3 × 1.5 × 1 = 9.
			_speedY = _speedY * _height * 1.5f * coef_hollow;
			tmpVec3.Set( __explosionsParams.EXPLO_SPEED_X + Random.Range(0f, 2f),
				                                         _speedY + Random.Range(0f, 1f), 
				                                         __explosionsParams.EXPLO_SPEED_Z + Random.Range(0f, 1f) );
			// One particle is emitted 4.5 units above the impact point, with lifetime 1. When the
			// column has no explosion, the branch below turns off the shared emitter's emit flag.
			tmpEmitter.Emit( explosionsWorldEmissionPosition + Vector3.up*4.5f, tmpVec3, 1f, 1f, Color.white, Random.value*365, 1f );

			
		} else {
			// Explosion is dead
			__lightExplosionEmitter.emit = false;
		}
	}

	// MOUSSE SUR VAGUE
	public void UpdateTrail( Vector3 position, Vector3 velocity, float yForce ) {
	}
	
	public void disableSpit( int _numSpit ){
	}
	
	/// <summary>
	/// Only the renderers are toggled, so both spit emitters keep simulating.
	/// </summary>
	public void enableSpit( bool _enable ) {
		foreach (GameObject spit in __spits) {
			spit.GetComponent<ParticleRenderer>().enabled = _enable;
		}
	}
	
	/// <summary>
	/// Covers the mousse, tube mousse and explosion slots for every pool index. Voile and crest
	/// slots are left as they are.
	/// </summary>
	public void enableFoam( bool _enable ) {
		for ( int i = 0 ; i < YRWaveData.NB_COLUMNS ; i++ ) {
			__mousses[i].GetComponent<ParticleRenderer>().enabled = _enable;
			__moussesTube[i].GetComponent<ParticleRenderer>().enabled = _enable;
			__explosions[i].GetComponent<ParticleRenderer>().enabled = _enable;	
		}
	}
	
	/// <summary>
	/// Disables the emitter components themselves, not their renderers.
	/// </summary>
	public void enableCrests( bool _enable ) {
		for ( int i = 0 ; i < YRWaveData.NB_COLUMNS ; i++ ) {
			__cretesParticlesEmitter[i].enabled = _enable;	
		}
	}

	// Update foam colomn, showing step situations
	// Four steps consecutives, each bone driven by the representing hollow, height and state & electric values .
	protected void updateFoamColomn( int _numColomn, Vector3 _ptImpact, float _stateAndTime, float _hollow, float _height, float _flatteningCoef, float _exploCoef, float _lipThickness ) {
		// The impact point is recomputed from the crest bone instead of being taken from
		// _ptImpact.
		Vector3 ptImpact = getPositionBone( _numColomn, __crestsParams.BONE_CRETES );
		// cretes
		if ( __isLipFalling[_numColomn] >= 1 ) {
			
			// The crest object comes from the pooled slot mapped to this column.
			GameObject surPart = __cretes[__indexFoamCube[_numColomn]];
			
			float coef = ( _stateAndTime - __crestsParams.VRAIES_CRETES_RND_MAX ) / ( 5 - __crestsParams.VRAIES_CRETES_RND_MAX );
			// coefInv = (2·coef − 1)² is computed before coef is capped. It is 1 at 0 and 1, and 0
			// at 0.5; for example, 0.75 gives 0.25.
			float coefInv = Mathf.Pow( 2f * coef - 1, 2 );
			
			coef = Mathf.Min( coef, 1f );
			int _nextCol = _numColomn+1;
			// With a next column, the object faces the next crest bone and sits at the midpoint.
			// The last column gets zero rotation at its own impact point.
			if(_nextCol <= YRWaveData.NB_COLUMNS-1){
				Vector3 _nextPtImpact = getPositionBone( _nextCol, __crestsParams.BONE_CRETES );
				surPart.transform.forward = _nextPtImpact - ptImpact;
				Vector3 ptImpactMid = ( ptImpact + _nextPtImpact )*0.5f;
				surPart.transform.position = ptImpactMid;
			} else {
				surPart.transform.eulerAngles = Vector3.zero;	
				Vector3 _nextPtImpact = ptImpact;
				surPart.transform.position = _nextPtImpact;
			}
			ParticleEmitter particlesEmitter = __cretesParticlesEmitter[__indexFoamCube[_numColomn]];
			
			// Height Foam CLAP TONNE
			float _height3 = _height * INV_3dot5;
			
			// size and spread
			float _thicknessCoef = Mathf.Pow( _lipThickness, 0.35f );
			// Past halfway, values blend by coefInv, starting at the DEB or MID values at 0.5 and
			// reaching FIN, MIN or MAX at 1. For example, coef 0.75 is 25% of the way.
			if ( coef > 0.5f ) {
				particlesEmitter.minSize = Mathf.Lerp( __crestsParams.VRAIES_CRETES_SIZE_MIN_DEB * _thicknessCoef, __crestsParams.VRAIES_CRETES_SIZE_MIN_FIN * _thicknessCoef, coefInv );
				particlesEmitter.maxSize = Mathf.Lerp( __crestsParams.VRAIES_CRETES_SIZE_MAX_DEB * _thicknessCoef, __crestsParams.VRAIES_CRETES_SIZE_MAX_FIN * _thicknessCoef, coefInv );
				particlesEmitter.minEnergy = Mathf.Lerp( __crestsParams.VRAIES_CRETES_SIZE_MAX_FIN, __crestsParams.VRAIES_CRETES_LIFE_MIN_FIN, coefInv );
				particlesEmitter.maxEnergy = Mathf.Lerp( __crestsParams.VRAIES_CRETES_SIZE_MAX_DEB, __crestsParams.VRAIES_CRETES_LIFE_MAX_FIN, coefInv );
				particlesEmitter.minEmission = Mathf.Lerp( __crestsParams.VRAIES_CRETES_EMISSION_MID, __crestsParams.VRAIES_CRETES_EMISSION_MIN, coefInv );
				particlesEmitter.maxEmission = Mathf.Lerp( __crestsParams.VRAIES_CRETES_EMISSION_MID, __crestsParams.VRAIES_CRETES_EMISSION_MAX, coefInv );
				float speedY = Mathf.Lerp( __crestsParams.VRAIES_CRETES_Vx_MIN, __crestsParams.VRAIES_CRETES_Vx_MAX, coefInv );
				speedY = speedY * _height3;
				// The same speed is applied on all three axes, scaled by height / 3.5.
				particlesEmitter.localVelocity = Vector3.one * speedY;
				speedY = Mathf.Lerp( __crestsParams.VRAIES_CRETES_RND_MIN, __crestsParams.VRAIES_CRETES_RND_MAX, coefInv );
				speedY = speedY * _height3;
				particlesEmitter.rndVelocity = Vector3.one * speedY;
			} else {
				// Before halfway, sizes stay at DEB and emission ramps from MIN to MID as 2·coef
				// goes from 0 to 1.
				particlesEmitter.minSize = __crestsParams.VRAIES_CRETES_SIZE_MIN_DEB * _thicknessCoef;
				particlesEmitter.maxSize = __crestsParams.VRAIES_CRETES_SIZE_MAX_DEB * _thicknessCoef;
				particlesEmitter.minEnergy = __crestsParams.VRAIES_CRETES_LIFE_MAX_FIN;
				particlesEmitter.maxEnergy = __crestsParams.VRAIES_CRETES_LIFE_MAX_DEB;
				particlesEmitter.minEmission = Mathf.Lerp( __crestsParams.VRAIES_CRETES_EMISSION_MIN, __crestsParams.VRAIES_CRETES_EMISSION_MID, 2f * coef );
				particlesEmitter.maxEmission = Mathf.Lerp( __crestsParams.VRAIES_CRETES_EMISSION_MIN, __crestsParams.VRAIES_CRETES_EMISSION_MID, 2f * coef );

				particlesEmitter.localVelocity = new Vector3( __crestsParams.VRAIES_CRETES_Vx_MIN, __crestsParams.VRAIES_CRETES_Vy_MIN, __crestsParams.VRAIES_CRETES_Vz_MIN );
				particlesEmitter.localVelocity *= _height3;
				particlesEmitter.rndVelocity = new Vector3( __crestsParams.VRAIES_CRETES_RND_MIN, __crestsParams.VRAIES_CRETES_RND_MIN, __crestsParams.VRAIES_CRETES_RND_MIN );
				particlesEmitter.rndVelocity *= _height3;
			}
			// Crest emission turns on for both lip levels 1 and 2.
			particlesEmitter.emit = true;
		}
		
		// lippage
		if ( __isLipFalling[_numColomn] == 1 ) {
			// The voile follows the impact point only at level 1. Level 2 leaves it untouched.
			GameObject surPart = __voile[__indexFoamCube[_numColomn]];
			surPart.transform.position = ptImpact;
			ParticleEmitter particlesEmitter = __voileParticlesEmitter[__indexFoamCube[_numColomn]];
			
			// Maps state 3 to 0 and state 5 to 1, capped at 1.
			float coef = ( _stateAndTime - 3 ) * 0.5f;
			coef = Mathf.Min( coef, 1f );
			
			// Height Voile
			float coefInv = 1 - coef;
			float coef_hollow = 0.5f + _hollow * 0.5f;
			// With coef 0.5, the speed is (1.5 + 2.5) / 2 = 2. Height 2 and hollow 1 then give 4.
			float speedY = CRETE_SPEED_Y_HIGH * coefInv + CRETE_SPEED_Y_LOW * coef;
			speedY = speedY * _height * coef_hollow;
			
			particlesEmitter.worldVelocity = new Vector3( CRETE_SPEED_X, speedY, CRETE_SPEED_Z );
			
			// The force is blended in the same way and applied on the y axis of the voile
			// animator.
			float forceZ = CRETE_FORCE_Y_HIGH * coefInv + CRETE_FORCE_Y_LOW * coef;
			forceZ = forceZ * _height * coef_hollow;
			
			// Tempetete
			__voileParticlesAnimator[__indexFoamCube[_numColomn]].force = new Vector3( 0, forceZ, 0 );
		} else if ( __isLipFalling[_numColomn] == 0 ) {
			// At level 0, voile emission stops, and the crest object is repositioned, unrotated
			// and rescaled at the impact point.
			__voile[__indexFoamCube[_numColomn]].transform.position = ptImpact;
			__voileParticlesEmitter[__indexFoamCube[_numColomn]].emit = false;
			
			__cretesParticlesEmitter[__indexFoamCube[_numColomn]].emit = true;
			
			Vector3 camPos = new Vector3( ptImpact.x, ptImpact.y, ptImpact.z - 0.13424f );
			__cretes[__indexFoamCube[_numColomn]].transform.position = camPos;
			__cretes[__indexFoamCube[_numColomn]].transform.eulerAngles = Vector3.zero;
			__cretes[__indexFoamCube[_numColomn]].transform.localScale = new Vector3( 0.001f, 1, 0.02692315f );
			
			__cretesParticlesEmitter[__indexFoamCube[_numColomn]].emit = false;
		} else if ( __isLipFalling[_numColomn] == -1 ) {
			// At level -1, live voile and crest particles are cleared, not just stopped.
			__voileParticlesEmitter[__indexFoamCube[_numColomn]].ClearParticles();
			__voileParticlesEmitter[__indexFoamCube[_numColomn]].emit = false;
			
			__cretesParticlesEmitter[__indexFoamCube[_numColomn]].ClearParticles();
			__cretesParticlesEmitter[__indexFoamCube[_numColomn]].emit = false;
		}
		
		// mousse du tube
		if ( __isFoamInBarrel[_numColomn] ) {
			GameObject surPart = __moussesTube[__indexFoamCube[_numColomn]];
			// The tube object is activated on each call while barrel foam is present.
			surPart.SetActive(true);
			surPart.transform.position = ptImpact;
			ParticleEmitter particlesEmitter = __moussesTubeParticlesEmitter[__indexFoamCube[_numColomn]];
			
			// Tubes
			Vector3 pointBarrelino = getPositionBone( _numColomn, 28 );
			Vector3 pointBarrelet = getPositionBone( _numColomn, getHighestBone( _hollow ) );
			float distX = pointBarrelet.x - pointBarrelino.x;
			float distY = pointBarrelet.y - pointBarrelino.y;
			// For example, distX 3 and distY 4 give dist 5. That means energy 1.25 and a velocity
			// of about (8.6, 5.87, 0).
			float dist = Mathf.Sqrt( distX*distX + distY*distY );

			float speedX = MOUSSESTUBE_SPEED_X * distX;
			float speedY = MOUSSESTUBE_SPEED_Y * distY;
			
			particlesEmitter.worldVelocity = new Vector3( speedX, speedY, 0 );
			particlesEmitter.minEnergy = MOUSSESTUBE_MIN_ENERGY * dist;
			particlesEmitter.maxEnergy = MOUSSESTUBE_MAX_ENERGY * dist;
		} else {
			// Without barrel foam, live tube particles are cleared and emission stops.
			__moussesTubeParticlesEmitter[__indexFoamCube[_numColomn]].ClearParticles();
			__moussesTubeParticlesEmitter[__indexFoamCube[_numColomn]].emit = false;	
		}
		
		// mousse souffle
		if ( __isFoam[_numColomn] ) {

			// Foam only exists above state 5, so coef is positive. For example, state 5.5 gives
			// 0.5, which halves the x size and shifts the position a quarter of the way toward Z0.
			float coef = ( _stateAndTime - 5 );
			float xMousseScale = ( ptImpact.x - Z0 ) * coef;
			float yMoussePosition = ptImpact.x - ( ptImpact.x - Z0 ) * 0.5f * coef;

			// foam height, full while the lip is not flattened
			float exploCoef = _flatteningCoef == 0f ? _exploCoef : 1f;
			// The explosion coefficient only applies while flattening is zero. For example, height
			// 2, hollow 1, no flattening and explosion 0.5 give 2 × 1 × 0.5 × 0.4 × 0.5 = 0.2.
			float foamHeight = _height * _hollow * 0.5f * METERS_TO_WORLD * ( 1f - _flatteningCoef ) * exploCoef;
			float heightMoussePosition = ( ptImpact.y + foamHeight ) * 0.5f;

			// The y scale equals ptImpact.y + foamHeight, with a minimum of 0.2.
			float yScale = heightMoussePosition * 2;
			if ( yScale < 0.2f ) yScale = 0.2f;
			
			if ( xMousseScale < 0.2f ) xMousseScale = 0.2f;
			float xyCoef = yScale * xMousseScale * 2.5f;
			// Areas above 1 grow at only 5%; for example, 3 becomes 1.1, which gives a minimum
			// emission of 33.
			if ( xyCoef > 1 ) xyCoef = 1 + ( xyCoef - 1 ) * 0.05f;
			
			float _moussesMinEmission = MOUSSES_MIN_EMISSION * xyCoef;
			float _moussesMaxEmission = MOUSSES_MAX_EMISSION * xyCoef;
			
			ParticleEmitter particlesEmitter = __moussesParticlesEmitter[__indexFoamCube[_numColomn]];
			particlesEmitter.minEmission = _moussesMinEmission;
			particlesEmitter.maxEmission = _moussesMaxEmission;
			
			Vector3 pos = new Vector3( yMoussePosition, heightMoussePosition, ptImpact.z );
			
			// The x scale and the y scale come from the two blends above, while z stays fixed at
			// 0.2.
			__mousses[__indexFoamCube[_numColomn]].transform.localScale = new Vector3( xMousseScale, yScale, 0.2f );
			__mousses[__indexFoamCube[_numColomn]].transform.position = pos;
		} else {
			// Desactivation de la souffle
			__moussesParticlesEmitter[__indexFoamCube[_numColomn]].ClearParticles();
			__moussesParticlesEmitter[__indexFoamCube[_numColomn]].emit = false;	
		}
	}
	
	// Resize colomn
	public void setColomnScale( int _numColumn, float _scale ) {
		// the first bone of the column carries the others
		GameObject colomn = GameObject.Find( "c0" + _numColumn + "_joint0" );
		if ( colomn != null ) {
			// z is kept at 1, so only the column's x and y are scaled.
			colomn.transform.localScale = new Vector3( _scale, _scale, 1f );
		}
	}

	// Update current colomn numColumn
	// Update position of tube bones from hollow, height, state and times parameters
	protected void updateColomn( int _numColomn, float _currentHollow, float _currentHeight, int _state, float _currentTime ) {
		Debug.Log("JUNKED !");
	}
	
	public void majMousse( int _numColomn, float _avancementMousse ) {
		Debug.Log("JUNKED !");
		// The column number is used directly, not mapped through __indexFoamCube as in
		// updateFoamColomn.
		__moussesParticlesEmitter[_numColomn].emit = true;
		
		Vector3 ptImpact = getPositionBone( _numColomn, 31 );
		// With x 5, Z0 0 and progress 0.5, the position moves by 4.9 × 0.25 ≈ 1.23, to x ≈ 3.78.
		Vector3 moussesPosition = new Vector3( ptImpact.x - (ptImpact.x - 0.1f - Z0) * 0.5f * _avancementMousse, ptImpact.y, ptImpact.z );
		
		float yScale = (ptImpact.x - 0.1f - Z0) * _avancementMousse;
		float xScale = (ptImpact.y + 0.1f) * _avancementMousse;
		// Both scales have a minimum of 0.2.
		yScale = Mathf.Max( 0.2f, yScale );
		xScale = Mathf.Max( 0.2f, xScale );
		__mousses[_numColomn].transform.localScale = new Vector3( xScale, yScale, 0.2f );
		__mousses[_numColomn].transform.position = moussesPosition;
	}
	
	public void pasMousse( int _numColomn ) {
		Debug.Log("JUNKED !");
		// Also indexes by column directly, bypassing the pool mapping.
		__moussesParticlesEmitter[_numColomn].emit = false;
	}
	
	
	// Update foam colomn, showing step situations
	// Four steps consecutives, each bone driven by the representing hollow, height and state & electric values .
	private void UpdateCrestsOldAndDirty( int _numColomn, Vector3 ptImpact, Vector3 _oldPtImpact, float _stateAndTime, float _hollow, float _height, float _flatteningCoef, float _exploCoef, float _lipThickness ) {
		
		// cretes
		if ( __isLipFalling[_numColomn] >= 1 ) {
			
			// Same progress formula as UpdateCrests. coefInv again uses the uncapped value.
			float coef = ( _stateAndTime - __crestsParams.VRAIES_CRETES_RND_MAX ) / ( 5 - __crestsParams.VRAIES_CRETES_RND_MAX );
			float coefInv = Mathf.Pow( 2f * coef - 1, 2 );
			
			coef = Mathf.Min( coef, 1f );
			Vector3 _dir = Vector3.right * METERS_TO_WORLD;
			int _nextCol = _numColomn+1;
			if(_nextCol <= YRWaveData.NB_COLUMNS-1){
				Vector3 _nextPtImpact = getPositionBone( _nextCol, __crestsParams.BONE_CRETES );
				_dir = _nextPtImpact - ptImpact;
				// Here emission starts at the midpoint between the two crest bones.
				Vector3 ptImpactMid = ( ptImpact + _nextPtImpact )*0.5f;
				
				// Move particles emitter
				crestsWorldEmissionPosition = ptImpactMid;
				
			} else {
				
				// Position of cretes
				Vector3 _nextPtImpact = ptImpact;
				crestsWorldEmissionPosition = _nextPtImpact;
				
			}
			
			// Set lip particles features
			
			// size and spread
			float _thicknessCoef = Mathf.Pow( _lipThickness, 0.35f );

			// Before halfway, sizes blend by coefInv. At coef 0 that gives the FIN sizes, and at
			// 0.5 the DEB sizes.
			if ( coef < 0.5f ) {
				__lightCretesEmitter.minSize = Mathf.Lerp( __crestsParams.VRAIES_CRETES_SIZE_MIN_DEB * _thicknessCoef,
				                                     __crestsParams.VRAIES_CRETES_SIZE_MIN_FIN * _thicknessCoef, coefInv );
			    __lightCretesEmitter.maxSize = Mathf.Lerp( __crestsParams.VRAIES_CRETES_SIZE_MAX_DEB * _thicknessCoef,
			    	                                  __crestsParams.VRAIES_CRETES_SIZE_MAX_FIN * _thicknessCoef, coefInv );
			} else {
				__lightCretesEmitter.minSize = __crestsParams.VRAIES_CRETES_SIZE_MIN_FIN * _thicknessCoef;
				__lightCretesEmitter.maxSize = __crestsParams.VRAIES_CRETES_SIZE_MAX_FIN * _thicknessCoef;
			}
						
			// TEST CRETES OFFSET
			__lightCretesEmitter.minEnergy = 0f;
			__lightCretesEmitter.maxEnergy = 1.0f;
			
			// Emits one particle slightly above the point, with a fixed small velocity and
			// half-brightness white.
			__lightCretesEmitter.Emit( crestsWorldEmissionPosition + Vector3.up * 0.04f + _dir * Random.value,
			                          Vector3.up * 0.1f + Vector3.right * -0.1f,
			                          Mathf.Lerp(__lightCretesEmitter.minSize, __lightCretesEmitter.maxSize, Random.value),
			                          1f, 
			                          Color.white * 0.5f);
			
		}
		
		// As in UpdateCrests, emission stops only for levels 0 and -1.
		if ( __isLipFalling[_numColomn] == 0 ) {
			__lightCretesEmitter.emit = false;
		} else if ( __isLipFalling[_numColomn] == -1 ) {
			__lightCretesEmitter.emit = false;
		}
		
		
	}
}
