/*
 * Drives a breaking wave over time and turns it into mesh vertices, foam, spits and tube spans for
 * the columns in view. loadWave builds a YRWaveModel from XML, generates a YRWave and places
 * __yDeferlement above the wave's highest y. Each unpaused update then lowers that value, samples
 * hollow, height and pose for every visible column, writes bone positions to YRWaveMeshCtrl and
 * hands the per-column arrays to YRWaveDisplay. Those arrays, __viewX and the display's bone
 * positions are the shared state that getFace, getPtFloater and getColomnsData read, so those
 * methods answer for the frame last updated. loadWave must run before reset, changeWave or update.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRWaveCtrl {
  protected string TAG = "[YRWaveCtrl] - ";
  /// <summary>
  /// Set to zero by reloadWave; nothing here advances it.
  /// </summary>
  public float __currentTime = 0f;
  /// <summary>
  /// Starts true, so update does nothing until play is called.
  /// </summary>
  protected bool __paused = true;
  protected YRWaveDisplay __waveDisplay;
  protected YRWaveModel __waveModel;
  protected YRWave __wave;
  /// <summary>
  /// The breaking front's y position. loadWave and reloadWave set it to the wave's maximum y plus
  /// OFFSET_Y_WAVE_BEGIN, and updateY lowers it toward zero. Every per-column pose, flattening and
  /// explosion sample is taken against this value.
  /// </summary>
  protected float __yDeferlement = 0.0f;
  /// <summary>
  /// Column width in wave x units. It is passed to YRWaveModel in loadWave and used by the picking
  /// methods to map an x to a column; update itself uses __wave.getResol().
  /// </summary>
  public float __currentResol = 0.6f;
  /// <summary>
  /// Index of the first visible column. update and Init set it, and every column lookup subtracts
  /// it to get an index into the per-column arrays.
  /// </summary>
  public float __viewX = 0.0f;

  // TIME SCALE
  public static float OFFSET_Y_WAVE_BEGIN = 12.0f;
  /// <summary>
  /// Multiplies the descent speed in updateY; for example, 0.5 halves how fast the front descends.
  /// </summary>
  public static float TIME_SCALE = 1.0f;


  ////////////////////////////////


  protected int __currentWave;
  /// <summary>
  /// Per-column samples for the columns in view, where index 0 is column __viewX. All are sized
  /// NB_COLUMNS in the constructor and rewritten on each update once the mesh is ready.
  /// </summary>
  protected float[] __hollows;
  protected float[] __hollows0to1;
  protected float[] __heights;
  protected float[] __lipThickness;
  /// <summary>
  /// Raw pose-and-time value per column. Its integer part selects the pose pair, and a value of 4.5
  /// or more marks a column as tube in UpdateTubes.
  /// </summary>
  protected float[] __stateAndTimes;
  protected float[] __breakingTimes;
  protected float[] __flatteningCoefs;
  protected float[] __exploCoefs;

  protected string	__buffer;

  protected float 	__heightMax;

  /// <summary>
  /// Index into the wave's spit list of the next spit still waiting for __yDeferlement to reach it.
  /// </summary>
  protected int		__nextSpit;
  /// <summary>
  /// Two spit slots: startSpit fills one and updateSpit frees it.
  /// </summary>
  protected YRSpit[]	__currentSpits;

  /// <summary>
  /// Column boundaries of tube and non-tube spans, rebuilt by UpdateTubes. It always holds one more
  /// entry than tubeSections, which flags whether each span between consecutive boundaries is a
  /// tube.
  /// </summary>
  public List<int> tubeEnds;
  public List<bool> tubeSections;

  private static float INV_255  = (float)1.0 / 255.0f;
  private static float INV_1_75 = (float)1.0 / 1.75f;
  private static float INV_5    = (float)1.0 / 5.0f;

  /// <summary>
  /// Bone limits per hollow level, indexed by the integer part of the hollow; startSpit blends two
  /// neighbouring entries.
  /// </summary>
  public static float[] BONES_HOLLOW = {21.0f, 21.0f, 20.0f, 18.5f, 17.5f, 17.0f };

  /// <summary>
  /// Largest fraction by which wind can reduce the wave speed in loadWave.
  /// </summary>
  public static float WIND_MODIF_COEF = 0.2f;

  protected YRWaveMeshCtrl	__waveMesh;

  /// <summary>
  /// Allocates the per-column arrays, finds the scene object named WaveMesh and builds the display
  /// around its mesh controller, then registers with the sound system. If that object is absent,
  /// __waveMesh stays null and the display receives null.
  /// </summary>
  public YRWaveCtrl() {

    __buffer = string.Empty;

    YRWaveData.InitTranslates();

    __hollows	= new float[YRWaveData.NB_COLUMNS];
    __heights	= new float[YRWaveData.NB_COLUMNS];
    __lipThickness  = new float[YRWaveData.NB_COLUMNS];
    __stateAndTimes	= new float[YRWaveData.NB_COLUMNS];
    __breakingTimes	= new float[YRWaveData.NB_COLUMNS];
    __hollows0to1  	= new float[YRWaveData.NB_COLUMNS];

    __flatteningCoefs = new float[YRWaveData.NB_COLUMNS];
    __exploCoefs	  = new float[YRWaveData.NB_COLUMNS];

    __currentSpits = new YRSpit[2];

    // look for reference
    var obj = GameObject.Find("WaveMesh");
    if (obj != null)
      __waveMesh = obj.GetComponent<YRWaveMeshCtrl>();

    if (AppParams.Instance.logLauncher)
      Debug.Log(TAG + "Creating Wave Display");

    __waveDisplay = new YRWaveDisplay(__waveMesh);

    if (AppParams.Instance.logLauncher)
      Debug.Log(TAG + "Wave Control Successfully initalised");

    YRSummerSound.Instance.Wave_Init(this, __waveDisplay);

    tubeEnds = new List<int>();
    tubeSections = new List<bool>();
  }


  /// <summary>
  /// Only the field initializers run, so the arrays, mesh, display and tube lists all stay null.
  /// </summary>
  public YRWaveCtrl(bool _useless) {}

  ////////////////////////////////////////////////////////////////////////////////////////
  #region METHODS

  public void play(){
    __paused = false;
  }

  public void pause(){
    __paused = true;
  }

  /// <summary>
  /// Regenerates the wave from the current model and resets the display, so loadWave must have run
  /// first.
  /// </summary>
  public void reset() {
    reloadWave();
    __waveDisplay.reset();
  }

  public void disable(){
    __waveDisplay.DisableWaveDisplay();
  }

  /// <summary>
  /// Stores the id, then restarts the current model from the beginning via reset.
  /// </summary>
  public void changeWave(int _idWave) {
    __currentWave = _idWave;
    reset();
  }

  /// <summary>
  /// Builds a new model at __currentResol, sets the global wave speed from the wind, and restarts
  /// the front, spits and display.
  /// </summary>
  public void loadWave(string _xmlWave, string _xmlParams, float _windCoef ,int _bottomType, float _deltaHeight) {

    if(AppParams.Instance.logWave)
      Debug.Log("[YRWaveCtrl] - loadWave");

    __waveModel = new YRWaveModel(__currentResol);
    __waveModel.loadWaveFromXML(_xmlWave, _windCoef, _bottomType, _deltaHeight);

    // The speed works out to 4.166667 * (1 - 0.2 * windCoef): wind 0 keeps 4.166667, wind 0.5
    // gives 3.75 and wind 1 gives 3.333.
    YRWave.SPEED_M_S = 4.166667f * (1.0f-WIND_MODIF_COEF+WIND_MODIF_COEF*(1.0f-_windCoef));


    __wave = __waveModel.generateWave();
    // The front starts 12 units above the highest point. At wind 0 and TIME_SCALE 1 it needs 12 /
    // 4.166667 ≈ 2.88 s of unpaused updates to reach it.
    __yDeferlement = __wave.getYMax() + OFFSET_Y_WAVE_BEGIN;

    __heightMax = __waveModel.getMaxHeight();

    __waveDisplay.SetParams(__waveModel.getWaveParams());

    __waveDisplay.reset();
    __nextSpit = 0;

    __currentSpits = new YRSpit[2];
    __currentSpits[0] = null;
    __currentSpits[1] = null;
  }

  /// <summary>
  /// Unlike loadWave, this keeps the model, heightMax and display parameters, but it also zeroes
  /// __currentTime and resets the sound.
  /// </summary>
  private void reloadWave() {
    __currentTime = 0.0f;
    __wave = __waveModel.generateWave();

    __yDeferlement = __wave.getYMax() + OFFSET_Y_WAVE_BEGIN;

    __nextSpit = 0;

    __currentSpits = new YRSpit[2];
    __currentSpits[0] = null;
    __currentSpits[1] = null;

    YRSummerSound.Instance.Wave_Reset();
  }

  public YRWaveModel getWaveModel()
  {
    return __waveModel;
  }

  public YRWave getWave()
  {
    return __wave;
  }

  /// <summary>
  /// Sets the view origin before the first update so the query methods map x to the right columns.
  /// </summary>
  public void Init(int _minXView) {
    __viewX = _minXView;
  }

  /// <summary>
  /// Lowers the front, then samples the wave for each column in view at x = (i + minXView) * resol
  /// and writes its bones. After that it feeds foam, handles at most one new spit, rebuilds tubes
  /// and advances live spits.
  /// </summary>
  public void update(int _minXView, float _dt) {

    if (__paused)
      return;

    __viewX = _minXView;

    if(!__paused)
      updateY(_dt);

    // Without a ready mesh, the per-column arrays keep last frame's values, and foam, spits and
    // tubes are not updated either.
    if (!__waveMesh.IsMeshReady())
      return;

    for(int i=0;i<YRWaveData.NB_COLUMNS;++i) {
      float x = (float)(i + _minXView) * __wave.getResol();

      float 		hollow=__wave.getHollow(x);
      __hollows[i] = hollow;

      // Integer hollow level and fraction: hollow 2.4 blends level 2 at weight 0.6 with level 3 at
      // weight 0.4.
      int		hW = (int)hollow;

      int		iW=hW;
      int		eW;
      float		alpha=hollow-hW;

      // At the top level there is no next level, so both ends use the same table.
      if (hW < YRWaveData.NB_HOLLOW - 1) {
        eW = hW + 1;
      } else {
        eW = hW;
      }

      float	height = __wave.getHeight(x);
      __heights[i] = height;

      float thickness = __wave.getThickness(x);

      __lipThickness[i] = 0.1f;

      float	poseAndTime=__wave.getPoseAndTime(x,__yDeferlement);
      __stateAndTimes[i]=poseAndTime;

      // Breaking time is normalised by 1.75 and capped at 1: pose-and-time 0.875 gives 0.5, and
      // any value from 1.75 up gives 1.
      float bt = poseAndTime*INV_1_75;
      if(bt>1.0f)
        bt=1.0f;
      __breakingTimes[i]=bt;

      // Hollow scaled by 1/5; getHollows returns this array.
      __hollows0to1[i] = hollow*INV_5;

      // The (int) cast truncates toward zero and Max clamps below, so nP is at least 0 and the nP
      // >= 0 branch catches every column not in the last pose.
      int	nP=Mathf.Max(0,(int)poseAndTime);   // out of vec
      int		eP;
      float minIpoalpha,  minEpoalpha;

      float pAlpha = 1.0f - alpha;
      __flatteningCoefs[i] = __wave.getFlatteningCoef(x, __yDeferlement);
      __exploCoefs[i] = __wave.getExploCoef(x, __yDeferlement);

      float	bone_x=0.0f;
      float	bone_y=0.0f;

      // Column i's bones occupy a block of NB_BONES vertex slots. z counts down from NB_COLUMNS at
      // column 0 to 1 at the last column.
      int		fbone_id=i*YRWaveData.NB_BONES;
      float zPos = YRWaveData.NB_COLUMNS - i;

      // From the last pose on, the shape is pose 5 blended with the flattened translate set. A
      // flattening coefficient of 0 keeps pose 5, and 1 gives only the flattened shape.
      if(nP >= YRWaveData.NB_POSES-1) {

        nP=5;
        eP=5;

        minIpoalpha=__flatteningCoefs[i];
        minEpoalpha= (1.0f-minIpoalpha);

        // Bone 0 is not written. Each later bone sits at the running sum of the scaled offsets of
        // bones 1 to bone_id, so every offset is relative to the previous bone.
        for(int bone_id=1;bone_id<YRWaveData.NB_BONES;++bone_id) {

          float break_x=YRWaveData.GetTranslateXEcrasement(bone_id) * minIpoalpha;
          float break_y=YRWaveData.GetTranslateYEcrasement(bone_id) * minIpoalpha;

          float bcI_x=YRWaveData.GetTranslateX(bone_id,iW,nP) * minEpoalpha+break_x;
          float bcI_y=YRWaveData.GetTranslateY(bone_id,iW,nP) * minEpoalpha+break_y;

          float bcE_x=YRWaveData.GetTranslateX(bone_id,eW,nP) * minEpoalpha+break_x;
          float bcE_y=YRWaveData.GetTranslateY(bone_id,eW,nP) * minEpoalpha+break_y;

          float b_x=bcI_x*pAlpha+bcE_x*alpha;
          float b_y=bcI_y*pAlpha+bcE_y*alpha;

          b_x*=height;
          b_y*=height;

          bone_x += b_x;
          bone_y += b_y;

          __waveMesh.setVertice(fbone_id+bone_id, bone_x,bone_y, zPos);
        }
      } else if(nP >= 0) {
        eP=nP+1;

        // Fraction between the two poses: pose-and-time 2.3 puts weight 0.7 on pose 2 and 0.3 on
        // pose 3.
        minIpoalpha=Mathf.Max(0.0f,poseAndTime-nP);
        minEpoalpha=1.0f-minIpoalpha;

        float timesCoef =  poseAndTime / 3.0f;
        timesCoef = Mathf.Min(timesCoef, 1.0f);

        for(int bone_id=1;bone_id<YRWaveData.NB_BONES;++bone_id) {

          float bcI_x=YRWaveData.GetTranslateX(bone_id,iW,nP)*minEpoalpha+YRWaveData.GetTranslateX(bone_id,iW,eP)*minIpoalpha;
          float bcI_y=YRWaveData.GetTranslateY(bone_id,iW,nP)*minEpoalpha+YRWaveData.GetTranslateY(bone_id,iW,eP)*minIpoalpha;

          float bcE_x=YRWaveData.GetTranslateX(bone_id,eW,nP)*minEpoalpha+YRWaveData.GetTranslateX(bone_id,eW,eP)*minIpoalpha;
          float bcE_y=YRWaveData.GetTranslateY(bone_id,eW,nP)*minEpoalpha+YRWaveData.GetTranslateY(bone_id,eW,eP)*minIpoalpha;

          // Blend the two hollow levels by alpha, then scale by the column's height.
          float b_x=bcI_x*pAlpha+bcE_x*alpha;
          float b_y=bcI_y*pAlpha+bcE_y*alpha;

          b_x*=height;
          b_y*=height;

          bone_x += b_x;
          bone_y += b_y;

          __waveMesh.setVertice(fbone_id+bone_id, bone_x, bone_y, zPos);
        }
      }
    }

    // Foam is fed only after every column is sampled, from the same arrays the query methods read.
    __waveDisplay.updateFoam(__stateAndTimes, __hollows0to1, __heights, __flatteningCoefs, __exploCoefs, __lipThickness);

    // handle spit
    if (__nextSpit < __wave.GetNbSpits()) {
      YRSpit spit = __wave.getSpit(__nextSpit);
      if (__yDeferlement <= spit.y) {
        __nextSpit++;

        // A spit reached while more than 30 columns outside the view is consumed without being
        // shown.
        float minX = (_minXView-30) * __wave.getResol();
        float maxX = (_minXView+YRWaveData.NB_COLUMNS+30) * __wave.getResol();

        if (spit.x > minX && spit.x < maxX)
          startSpit(spit);
      }
    }

    UpdateTubes();
    updateSpit(_dt);
  }

  public void updateY(float _dt){

    // For example, dt 0.02 at speed 4.166667 and TIME_SCALE 1 lowers the front by about 0.083.
    __yDeferlement-= _dt * YRWave.SPEED_M_S * TIME_SCALE ;

    if(__yDeferlement<0.0f) {
      __yDeferlement=0.0f;
    }
  }

  /// <summary>
  /// Finds the display triangle under a point. It returns bone i of the next column, bone i of this
  /// column and bone i-1 of this column, where i is the first bone whose segment across the column
  /// lies on or above the point.
  /// </summary>
  public YRFace3D getFace(float _x, float _y){

    if (_y == 0.0f)
      return null;

    // Truncation maps x to a global column; subtracting __viewX gives the local column whose bones
    // the display holds.
    float dCol = _x / __currentResol;
    int colE = (int)dCol;

    int colLoc = colE-(int)__viewX;
    int nextColLoc = colLoc + 1;

    int i=1;

    bool flag = false;
    Vector3 vec3;
    Vector3 ptM2 = __waveDisplay.getPositionBone(colLoc, i);
    Vector3 ptM1 = __waveDisplay.getPositionBone(nextColLoc, i);

    vec3 = __waveDisplay.getPositionBone(colLoc, i);
    i++;
    // The walk starts at bone 2. On each miss, vec3 takes the current bone before i advances, so
    // on a hit it holds the bone just below.
    while(flag==false && i<YRWaveData.NB_BONES-2){

      ptM2 = __waveDisplay.getPositionBone(colLoc, i);
      ptM1 = __waveDisplay.getPositionBone(nextColLoc, i);

      Vector2 v1 = new Vector2(colE*__currentResol , ptM2.y);
      Vector2 v2 = new Vector2((colE+1)*__currentResol , ptM1.y);
      Vector2 vPasse = new Vector2(_x,_y);

      if(isPointUpperLine(v1, v2, vPasse) <= 0){
        flag =true;
      }else{
        i++;
        vec3 = ptM2;
      }
    }

    // No segment was on or above the point within the scanned bones.
    if(flag == false)
      return null;

    YRFace3D f = new YRFace3D(ptM1, ptM2, vec3);

    return f;
  }

  /// <summary>
  /// Runs the same search as getFace but stops before bone 20, so only the lower bones are
  /// considered.
  /// </summary>
  public YRFace3D getFaceAir(float _x, float _y){

    if (_y == 0.0f)
      return null;

    float dCol = _x / __currentResol;
    int colE = (int)dCol;

    int colLoc = colE-(int)__viewX;
    int nextColLoc = colLoc + 1;

    int i=1;

    bool flag = false;
    Vector3 vec3;
    Vector3 ptM2 = __waveDisplay.getPositionBone(colLoc, i);
    Vector3 ptM1 = __waveDisplay.getPositionBone(nextColLoc, i);

    vec3 = __waveDisplay.getPositionBone(colLoc, i);
    i++;
    while(flag==false && i<20){

      ptM2 = __waveDisplay.getPositionBone(colLoc, i);
      ptM1 = __waveDisplay.getPositionBone(nextColLoc, i);

      Vector2 v1 = new Vector2(colE*__currentResol , ptM2.y);
      Vector2 v2 = new Vector2((colE+1)*__currentResol , ptM1.y);
      Vector2 vPasse = new Vector2(_x,_y);

      if(isPointUpperLine(v1, v2, vPasse) <= 0){
        flag =true;
      }else{
        i++;
        vec3 = ptM2;
      }
    }

    if(flag == false)
      return null;

    YRFace3D f = new YRFace3D(ptM1, ptM2, vec3);

    return f;
  }


  /// <summary>
  /// Picks by world position through the mesh rather than through the display's bone columns.
  /// </summary>
  public YRQuadFace3D GetFace(Vector3 WorldPosition) {
    return __waveMesh.WorldToFace(WorldPosition);
  }

  public YRQuadFace3D GetProjectedFace(Vector3 WorldPosition) {
    return __waveMesh.WorldToProjectedFace(WorldPosition);
  }

  /// <summary>
  /// Reads _SkyColor as eight hex digits RRGGBBAA; for example, FF8000FF gives r 1, g 0.502, b 0, a
  /// 1. Without that parameter all channels stay 0, and a value shorter than eight characters makes
  /// Substring throw.
  /// </summary>
  public Color getSkyColor() {

    Color color = new Color();

    List<YRWaveParam> waveParams = __waveModel.getWaveParams();
    foreach(YRWaveParam param in waveParams) {
      if (param.name == "_SkyColor") {

        // sky color
        string  t1 = param.val.Substring(0,2);
        int  val1 = int.Parse(t1, System.Globalization.NumberStyles.HexNumber);

        string  t2 = param.val.Substring(2,2);
        int  val2 = int.Parse(t2, System.Globalization.NumberStyles.HexNumber);

        string  t3 = param.val.Substring(4,2);
        int  val3 = int.Parse(t3, System.Globalization.NumberStyles.HexNumber);

        string  t4 = param.val.Substring(6,2);
        int  val4 = int.Parse(t4, System.Globalization.NumberStyles.HexNumber);


        color.r = (float)val1 * INV_255;
        color.g = (float)val2 * INV_255;
        color.b = (float)val3 * INV_255;
        color.a = (float)val4 * INV_255;

        break;
      }
    }

    return color;
  }


  /// <summary>
  /// Reads the same _SkyColor parameter in the same way, so it returns the same colour as
  /// getSkyColor.
  /// </summary>
  public Color GetMainColor() {

    Color color = new Color();

    List<YRWaveParam> waveParams = __waveModel.getWaveParams();
    foreach(YRWaveParam param in waveParams) {
      if (param.name == "_SkyColor") {

        // sky color
        string  t1 = param.val.Substring(0,2);
        int  val1 = int.Parse(t1, System.Globalization.NumberStyles.HexNumber);

        string  t2 = param.val.Substring(2,2);
        int  val2 = int.Parse(t2, System.Globalization.NumberStyles.HexNumber);

        string  t3 = param.val.Substring(4,2);
        int  val3 = int.Parse(t3, System.Globalization.NumberStyles.HexNumber);

        string  t4 = param.val.Substring(6,2);
        int  val4 = int.Parse(t4, System.Globalization.NumberStyles.HexNumber);


        color.r = (float)val1 * INV_255;
        color.g = (float)val2 * INV_255;
        color.b = (float)val3 * INV_255;
        color.a = (float)val4 * INV_255;

        break;
      }
    }

    return color;
  }

  /// <summary>
  /// Fills _result[0] and _result[1] with the x, hollow, height and state of the two columns around
  /// x, taken from the last update.
  /// </summary>
  public void getColomnsData(float _x, YRColomnData[] _result){
    try {
      // This half-column shift measures x from column centres. At resol 0.6 and __viewX 100, x
      // 61.8 becomes 61.5, which is column 102, so the local columns are 2 and 3.
      _x -= __currentResol * 0.5f;

      float dCol = _x / __currentResol;
      int colE = (int)dCol;

      int colLoc = colE-(int)__viewX;
      int nextColLoc = colLoc + 1;
      _result[0].x = colE * __currentResol;
      _result[0].hollow = __hollows[colLoc];
      _result[0].height = __heights[colLoc];

      // _result[0] keeps its previous stateAndTime when the value is NB_POSES or more, while
      // _result[1] is always written.
      if(__stateAndTimes[colLoc] < YRWaveData.NB_POSES)
        _result[0].stateAndTime = __stateAndTimes[colLoc];

      _result[1].x = (colE + 1) * __currentResol;
      _result[1].hollow = __hollows[nextColLoc];
      _result[1].height = __heights[nextColLoc];
      _result[1].stateAndTime = __stateAndTimes[nextColLoc];

      if(__stateAndTimes[nextColLoc] < YRWaveData.NB_POSES)
        _result[1].stateAndTime = __stateAndTimes[nextColLoc];

    } catch {
      // An x outside the columns in view throws on the array reads and lands here, keeping any
      // entries already filled.
      Debug.LogWarning("[YRWaveCtrl] - getColomnsData : UNHANDLED ERROR !");
    }
  }

  /// <summary>
  /// Interpolates each bone between this column and the next by x's fraction within the column and
  /// returns the highest point among bones 1 to NB_BONES-2. If no point is above y -1, it returns
  /// (-1,-1,-1).
  /// </summary>
  public Vector3 getPtFloater(float _x){
    float dCol = _x / __currentResol;
    int colE = (int)dCol;
    int colLoc = colE-(int)__viewX;
    int nextColLoc = colLoc + 1;
    float waveWidth = dCol-colE;
    Vector3 result = new Vector3(-1,-1, -1);
    for(int bone_id = 1; bone_id< YRWaveData.NB_BONES - 1; ++bone_id){

      Vector3 curBoneLoc = __waveDisplay.getPositionBone(colLoc, bone_id);
      Vector3 curBoneLocEnd = __waveDisplay.getPositionBone(nextColLoc, bone_id);
      Vector3 curBonePos = Vector3.Lerp(curBoneLoc, curBoneLocEnd, waveWidth);

      if(curBonePos.y > result.y)
        result = curBonePos;
    }
    return result;
  }

  /// <summary>
  /// Works like getPtFloater but scans bones 1 to 29.
  /// </summary>
  public Vector3 getPtHigh(float _x){
    float dCol = _x / __currentResol;
    int colE = (int)dCol;
    int colLoc = colE-(int)__viewX;
    int nextColLoc = colLoc + 1;
    float waveWidth = dCol-colE;
    Vector3 result = new Vector3(-1,-1, -1);

    for(int bone_id = 1; bone_id < 30; ++bone_id){
      Vector3 curBoneLoc = __waveDisplay.getPositionBone(colLoc, bone_id);
      Vector3 curBoneLocEnd = __waveDisplay.getPositionBone(nextColLoc, bone_id);
      Vector3 curBonePos = Vector3.Lerp(curBoneLoc, curBoneLocEnd, waveWidth);
      if(curBonePos.y > result.y)
        result = curBonePos;
    }
    return result;
  }

  public float getYDeferlement(){
    return __yDeferlement;
  }

  // 1 si point en dessus de la droite
  public int isPointUpperLine(Vector2 _ptLine1, Vector2 _ptLine2, Vector2 _pt){

    int result = 0;
    float coefDir = (_ptLine2.y - _ptLine1.y)/(_ptLine2.x - _ptLine1.x);
    float a_coef = _ptLine1.y - _ptLine1.x*coefDir;
    float yPt = coefDir*_pt.x + a_coef;
    if(yPt < _pt.y){result =  1;}
    else if(yPt > _pt.y){result = -1;}else{result =  0;}

    return result;
  }

  public float getHeightMax(){
    return __heightMax;
  }

  public float[] getBreakingTimes(){
    return __breakingTimes;
  }

  public float[] getStateAndTimes(){
    return __stateAndTimes;
  }

  /// <summary>
  /// Returns -1 for an index outside the array.
  /// </summary>
  public float getStateAndTime(int index){
    if (index >= 0 && __stateAndTimes.Length > index)
      return __stateAndTimes[index];
    else
      return -1.0f;
  }

  /// <summary>
  /// Returns the hollows scaled by 1/5, not the raw values.
  /// </summary>
  public float[] getHollows(){
    return __hollows0to1;
  }

  /// <summary>
  /// Truncates __viewX before converting, matching the column grid that startSpit uses.
  /// </summary>
  public float getMinX() {
    int minX = (int)__viewX;
    return minX * __currentResol;
  }

  /// <summary>
  /// World position of column 0, taken from the z of its bone 1 in the display.
  /// </summary>
  public float getMinXWorld() {
    return __waveDisplay.getZBone(0,1);
  }

  public int GetWaveSide ()
  {
    return __waveModel.GetBreakingWay();
  }

  #region spit

  /// <summary>
  /// Splits the columns at crossings of the 4.5 threshold. For states [0,5,5,1,1], tubeEnds becomes
  /// [0,1,3,4] and tubeSections becomes [false,true,false].
  /// </summary>
  private void UpdateTubes() {
    bool isTube = false;
    int counter = 0;
    tubeEnds.Clear();
    tubeSections.Clear();

    // Column 0 is never tested; the scan starts at 1 with isTube false.
    tubeEnds.Add(0);

    for (int i=1; i<__stateAndTimes.Length-1; ++i) {
      if (isTube) {
        if (__stateAndTimes[i] < 4.5f) {
          isTube = false;
          tubeEnds.Add(i);
          tubeSections.Add(true);
        }
      }
      else {
        if (__stateAndTimes[i] >= 4.5f) {
          isTube = true;
          tubeEnds.Add(i);
          tubeSections.Add(false);
        }
      }
    }

    var last = __stateAndTimes.Length - 1;
    tubeEnds.Add(last);

    // The final span's flag comes from the last column alone.
    if (__stateAndTimes[last] < 4.5f) {
      isTube = false;
      tubeSections.Add(false);
    }
    else {
      isTube = true;
      tubeSections.Add(true);
    }
  }

  /// <summary>
  /// Places the spit in world x, picks a column and bone limit from the hollow there, and hands it
  /// to a display slot.
  /// </summary>
  public void startSpit(YRSpit _spit) {
    // Each column past the view's first column moves px 0.263 below column 0's world position.
    float px = getMinXWorld() - (_spit.x - getMinX()) / __currentResol * 0.263f;

    // The column is clamped into the view, so spits near an edge use the edge column's hollow.
    int col = (int)((_spit.x - getMinX()) / __currentResol);
    if (col < 0)
      col = 0;
    else if (col >= YRWaveData.NB_COLUMNS)
      col = YRWaveData.NB_COLUMNS-1;

    float hollow = __hollows[col];
    int hollowInt = (int)hollow;
    float alpha = hollow - hollowInt;

    int maxBones;

    // Blends the bone limits of the two nearest hollow levels. The weight alpha goes to the upper
    // index, so a hollow of 1.25 gives 0.75 * 21 + 0.25 * 20 + 0.5 = 21.25, truncated to 21.
    if (hollowInt < YRWaveData.NB_HOLLOW - 1)
      maxBones = (int)(( 1.0f - alpha ) * BONES_HOLLOW[hollowInt] + alpha * BONES_HOLLOW[hollowInt+1] + 0.5f );
    else
      maxBones = (int)(BONES_HOLLOW[hollowInt] + 0.5f );

    _spit.dt = 0.0f;

    int i;
    // A free slot 0 is taken first, then slot 1; when both are busy, slot 0 is replaced.
    if (__currentSpits[0] != null && __currentSpits[1] != null)
      i = 0;
    else if (__currentSpits[0] == null)
      i = 0;
    else
      i = 1;

    __currentSpits[i] = _spit;

    __waveDisplay.startSpit(i, px, col, maxBones, _spit);
    YRVoiceOverManager.PlayEvent("wave_spit");
  }

  /// <summary>
  /// Advances each live spit's dt. A spit keeps emitting up to its length, then only moves, and its
  /// slot is disabled 3 s after that.
  /// </summary>
  public void updateSpit(float _dt) {

    if (__currentSpits[0] != null)
    {
      __currentSpits[0].dt += _dt ;

      // With length 2, emission stops once dt passes 2, and the slot is freed once dt passes 5.
      if (__currentSpits[0].dt > __currentSpits[0].length + 3.0f)
      {
        __currentSpits[0] = null;
        __waveDisplay.disableSpit(0);
      }
      else if (__currentSpits[0].dt > __currentSpits[0].length)
      {
        __waveDisplay.stopSpitEmission(0);
        __waveDisplay.updateSpit(0,__currentSpits[0]);
      }
      else
      {
        __waveDisplay.updateSpit(0,__currentSpits[0]);
      }

    }

    if (__currentSpits[1] != null)
    {
      __currentSpits[1].dt += _dt;

      if (__currentSpits[1].dt > __currentSpits[1].length + 3.0f)
      {
        __currentSpits[1] = null;
        __waveDisplay.disableSpit(1);
      }
      else if (__currentSpits[1].dt > __currentSpits[1].length)
      {
        __waveDisplay.stopSpitEmission(1);
        __waveDisplay.updateSpit(1,__currentSpits[1]);
      }
      else
      {
        __waveDisplay.updateSpit(1,__currentSpits[1]);
      }

    }
  }
  #endregion

  public void UpdateTrail(Vector3 position, Vector3 velocity, float yForce) {
    Vector2 position2 = velocity;

    __waveDisplay.UpdateTrail(position, velocity, yForce);
  }

  /// <summary>
  /// True once the descending front has reached the wave's highest y, that is, after
  /// OFFSET_Y_WAVE_BEGIN units of descent.
  /// </summary>
  public bool waveHasCrashed() {
    return __yDeferlement <= __wave.getYMax();
  }

  /// <summary>
  /// Compares the x of the wave's highest point with the view's left edge __viewX * resol and right
  /// edge (__viewX + NB_COLUMNS) * resol. It returns 1 when that x is at or right of both edges, 0
  /// when it lies inside the view, and -1 when it is left of the left edge.
  /// </summary>
  public int isFirstCrashIntoScreen() {

    // not visible
    if (__viewX * __currentResol <= __wave.getXForYMax())
    {
      // is first crash depending only on timing
      if ((__currentResol * (__viewX + YRWaveData.NB_COLUMNS)) <= __wave.getXForYMax())
        return 1;
      else
        return 0;
    }

    // invalid screen => not visible
    return -1;
  }

  public void enableSpit(bool _enable) {
    __waveDisplay.enableSpit(_enable);
  }

  public void enableFoam(bool _enable) {
    __waveDisplay.enableFoam(_enable);
  }

  public void enableCrests(bool _enable) {
    __waveDisplay.enableCrests(_enable);
  }


  /// <summary>
  /// Applies the same half-column shift as getColomnsData but floors instead of truncating, so a
  /// negative x selects the lower column. Both columns are drawn with state -1.
  /// </summary>
  public void drawRiderColomns(float _x){
    _x -= __currentResol * 0.5f;

    float dCol = _x / __currentResol;
    int colE = Mathf.FloorToInt(dCol);

    int colLoc = colE-(int)__viewX;
    int nextColLoc = colLoc + 1;

    __waveDisplay.drawState(colLoc,-1f);
    __waveDisplay.drawState(nextColLoc,-1f);
  }

  /// <summary>
  /// Returns the fractional global column of a scene x, centred the same way: at resol 0.6, x 61.8
  /// gives 102.5.
  /// </summary>
  public float GetRiderWavePos (float riderSceneX) {
    riderSceneX -= __currentResol * 0.5f;

    float num = riderSceneX / __currentResol;

    return num;
  }

  /// <summary>
  /// Logs each visible column's x, raw hollow, height and breaking time.
  /// </summary>
  public void printValues() {

    for(int i=0;i<YRWaveData.NB_COLUMNS;++i) {

      float x = (((float)i + __viewX)) * __wave.getResol();

      Debug.Log(x + " :  hollow=" + __hollows[i]
        + "   h=" + __heights[i]
        + " bt=" + __breakingTimes[i]);
    }
  }

  #endregion
}
