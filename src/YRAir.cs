/*
 * Predicts where and when a rider lands after a jump. A constructor records the take-off position,
 * speed, angles and rotations. predictLanding then steps a parabola forward in 0.02 intervals
 * until it reaches the ground plane or a wave face returned by the wave controller, and fills the
 * predicted time, position and rotation fields. The landing yaw comes from the trick's final yaw
 * and the travel direction; setPredictedRotationY can recompute it alone later.
 */
using System.Collections.Generic;
using UnityEngine;

public class YRAir {

  public float rotationX0;
  public float rotationY0;
  public float rotationZ0;
  public float v0;
  public float factY;
  public float vZ;
  public float x0;
  public float y0;
  public float z0;
  public float x1;
  public float y1;
  public float z1;
  public float dt;
  public float predictedDt;
  public float predictedX;
  public float predictedY;
  public float predictedZ;
  public float predictedRotX;
  public float predictedRotY;
  public float predictedRotZ;
  public Quaternion realQuaternion;
  public float predictedHighestPoint;
  public float oldVY;
  public float realRotationX0;
  public float realRotationY0;
  public float realRotationZ0;
  public Vector3 riderInitWavePos;
  
  /// <summary>
  /// This form fixes factY at 1 and leaves riderInitWavePos at Vector3.zero, which predictLanding
  /// uses as its starting point.
  /// </summary>
  public YRAir(float _x0,float _y0,float _z0,float _v0,float _vZ,float _rotX,float _rotY,float _rotZ, Vector3 _realRots, Quaternion _realQuat) {
    x0 = _x0;
    y0 = _y0;
    z0 = _z0;
    v0 = _v0;
    factY = 1;
    vZ = _vZ;
    rotationX0 = _rotX;
    rotationY0 = _rotY;
    rotationZ0 = _rotZ;
    realRotationX0 = _realRots.x;
    realRotationY0 = _realRots.y;
    realRotationZ0 = _realRots.z;
    realQuaternion = _realQuat;
    dt = 0;
  }

    public YRAir(float _x0, float _y0, float _z0, float _v0, float _vY, float _vZ, float _rotX, float _rotY, float _rotZ, Vector3 _realRots, Quaternion _realQuat, Vector3 riderInitWavePos) {
        x0 = _x0;
        y0 = _y0;
        z0 = _z0;
        v0 = _v0;
        factY = _vY;
        vZ = _vZ;
        rotationX0 = _rotX;
        rotationY0 = _rotY;
        rotationZ0 = _rotZ;
        realRotationX0 = _realRots.x;
        realRotationY0 = _realRots.y;
        realRotationZ0 = _realRots.z;
        realQuaternion = _realQuat;
        dt = 0;

        this.riderInitWavePos = riderInitWavePos;
    }

  public void predictLanding(YRWaveCtrl _waveCtrl,bool _goingLeft,float _trickRotYEnd) {
    if (AppParams.Instance.logAir)
      Debug.Log("PredictLanding");

    if (AppParams.Instance.logAir)
      Debug.DrawRay(new Vector3(x0,y0,z0),Vector3.up,Color.red, 3);

    float step = 0.02f;
    bool lLanded = false;
    predictedDt = 0;
    predictedX = riderInitWavePos.x;
    predictedY = riderInitWavePos.y;
    predictedZ = riderInitWavePos.z;

    List<Vector3> positionsTestedFaces = new List<Vector3>();
    
    int lDirec;
    // A yaw below 0 or above 180 makes vX positive, otherwise it is negative; for example,
    // rotationY0 = 270 gives lDirec = 1.
    if ((rotationY0 < 0) || (rotationY0 > 180)) lDirec = 1; else lDirec = -1;
    float lAngleRad = rotationX0 * Mathf.Deg2Rad;
    float vX = v0 * Mathf.Cos(lAngleRad) * lDirec;
    // Example: v0 = 10, rotationX0 = 30 and factY = 1 give vX = 8.66 times lDirec and vY = 5. Abs
    // keeps the launch upward whatever the sign of the pitch.
    float vY = v0 * Mathf.Abs(Mathf.Sin(lAngleRad)) * factY;
    while (!lLanded) {
      predictedDt += step;
      predictedX = riderInitWavePos.x + (vX * predictedDt);
      // tmpY is vY minus 4.9 t, so predictedY below is the start height plus vY t minus 4.9 t
      // squared. With vY = 5, tmpY turns negative after t of about 1.02, which records
      // predictedHighestPoint near 1.04.
      float tmpY = (-4.9f * predictedDt + vY);
      // oldVY is a field and is not reset here, so the first step compares against 0 from
      // construction or against the value left by an earlier call.
      if ((tmpY < 0) && (oldVY >= 0)) {
        predictedHighestPoint = predictedDt;
      }
      predictedY = riderInitWavePos.y + (tmpY * predictedDt);
      oldVY = tmpY;
      predictedZ = riderInitWavePos.z - vZ * predictedDt * YRWaveDisplay.METERS_TO_WORLD;
      predictedZ = Mathf.Max(0.01f, predictedZ);

      Vector3 vPredictedPosition = Vector3.zero;
      YRQuadFace3D lPredictedFace = null;
    
      // The loop always ends, because the squared term eventually drives predictedY to or below 0.
      // At that point it is pinned at 0.01 and counted as landed without a face lookup.
      if (predictedY <= 0f) {
        predictedY = 0.01f;
        lLanded = true;
      }
      else {
        vPredictedPosition = new Vector3(predictedX, predictedY, predictedZ);
        // Axes are swapped into world space: the sideways vZ drift moves world x and the forward
        // vX moves world z. Both are scaled by METERS_TO_WORLD and measured from x0 and z0.
        vPredictedPosition.x = x0 - vZ * predictedDt * YRWaveDisplay.METERS_TO_WORLD;
        vPredictedPosition.y = predictedY * YRWaveDisplay.METERS_TO_WORLD;
        vPredictedPosition.z = z0 - vX * predictedDt * YRWaveDisplay.METERS_TO_WORLD;
        positionsTestedFaces.Add(vPredictedPosition);
        lPredictedFace = _waveCtrl.GetFace(vPredictedPosition);
        if (lPredictedFace != null) {
          if (AppParams.Instance.logAir) {
            lPredictedFace.draw();
          }
          float lDistToFace = vPredictedPosition.y - lPredictedFace.getCenter().y;
          // A face hit counts only once the rider has dropped below the take-off height, so
          // touching a face on the way up does not end the flight.
          if (lDistToFace <= 0f && predictedY < riderInitWavePos.y) {
            lLanded = true;
          }
        }
      }
    }

    if (AppParams.Instance.logAir) {
      int nbTestPos = positionsTestedFaces.Count;
      int cpt = 0;
      // step8 spreads the ray tint from blue toward cyan, one step per tested position.
      float step8 = 1f / nbTestPos;
      if (AppParams.Instance.logAir) {
       Debug.DrawRay(new Vector3(x0, y0+ 1, z0), Vector3.up, Color.magenta, 2f);
      }
      foreach (Vector3 pos in positionsTestedFaces) {
        Debug.DrawRay(pos, Vector3.up, Color.blue + Color.green * (cpt * step8), 3f);
        cpt++;
      }
    }

    predictedRotX = 0;
    predictedRotZ = 0;
    // Example: _trickRotYEnd = 90 gives 180 both going left and going right, while 0 gives 270
    // going left and 90 going right.
    if(_goingLeft)
      predictedRotY = 270 - _trickRotYEnd;
    else
      predictedRotY = 90 + _trickRotYEnd;
  }

  public void setPredictedRotationY(float _rotY, bool _goingLeft) {
    if(_goingLeft)
      predictedRotY = 270 - _rotY;
    else
      predictedRotY = 90 + _rotY;
  }

}
