/*
 * Holds one wave column's shape inputs (hollow, height, state-time) and its derived zone values.
 * computeCurrentColomn fills them by blending two neighbouring columns. computeZonesValues instead
 * looks them up in the YRZonesData tables, interpolating over hollow and state-time at a height
 * rounded down to HEIGHT_RESOL, and then scales the results by WORLD_TO_METERS.
 */
using UnityEngine;

public class YRColomnData {

  public float hollow;
  public float height;
  public float stateAndTime;
  public float x;

  public float zImpact;
  public float zFinImpact;
  public float zFinTube;
  public float yMax;
  public float zMousse;

  public YRColomnData(float _x,float _hollow,float _height,float _stateAndTime) {
    x = _x;
    hollow = _hollow;
    height = _height;
    stateAndTime = _stateAndTime;
  }

  public YRColomnData() {
  }

  /// <summary>
  /// The weights assume _colomn2.x minus _colomn1.x equals columnWidth. For example, neighbours at
  /// x 0 and 10 with width 10 and _x 2.5 give f2 = 0.75, so _colomn1 contributes 75 percent. An _x
  /// outside the pair extrapolates.
  /// </summary>
  public void computeCurrentColomn(float _x,float columnWidth,YRColomnData _colomn1,YRColomnData _colomn2) {
    float f2 = (_colomn2.x - _x) / columnWidth;
    float f1 = 1f - f2;
    x = _x;
    hollow = (_colomn1.hollow * f2) + (_colomn2.hollow * f1);
    height = (_colomn1.height * f2) + (_colomn2.height * f1);
    stateAndTime = (_colomn1.stateAndTime * f2) + (_colomn2.stateAndTime * f1);
    zImpact = (_colomn1.zImpact * f2) + (_colomn2.zImpact * f1);
    zFinImpact = (_colomn1.zFinImpact * f2) + (_colomn2.zFinImpact * f1);
    zFinTube = (_colomn1.zFinTube * f2) + (_colomn2.zFinTube * f1);
    yMax = (_colomn1.yMax * f2) + (_colomn2.yMax * f1);
    zMousse = (_colomn1.zMousse * f2) + (_colomn2.zMousse * f1);
  }

  public void computeZonesValues() {
    float lStateAndTime = stateAndTime;
    // Clamping keeps j within the pose range; at the clamp coefy2 is 0, so the j + 1 lookups add
    // nothing.
    if (stateAndTime > YRWaveData.NB_POSES - 1) {
      lStateAndTime = YRWaveData.NB_POSES - 1;
    }

    int i=(int) hollow;
    int j=(int) lStateAndTime;
    // Height is truncated, not interpolated: if HEIGHT_RESOL were 0.5, a height of 2.7 would give
    // k = 5 and a lookup at 2.5.
    int k = (int) (height / YRWaveData.HEIGHT_RESOL);
    float heightRounded = k * YRWaveData.HEIGHT_RESOL;
    float coefy2 = lStateAndTime - j;
    float coefy1 = 1f - coefy2;
    float coefhollow2 = hollow-i;
    float coefhollow1 = 1f - coefhollow2;

    // Each zone value first blends across state-time (j and j + 1), then across hollow (i and i +
    // 1), which gives a bilinear mix of four table entries.
    float zImpactPrec = (YRZonesData.getZImpact(i,j,heightRounded)*coefy1) + (YRZonesData.getZImpact(i, j + 1, heightRounded) * coefy2);
    float zImpactNext = (YRZonesData.getZImpact(i+1,j, heightRounded)*coefy1) + (YRZonesData.getZImpact(i+1, j + 1, heightRounded) * coefy2);
    zImpact = (zImpactPrec*coefhollow1) + (zImpactNext*coefhollow2);

    float zFinImpactPrec = (YRZonesData.getZFinImpact(i,j,heightRounded)*coefy1) + (YRZonesData.getZFinImpact(i,j+1, heightRounded) * coefy2);
    float zFinImpactNext = (YRZonesData.getZFinImpact(i+1,j, heightRounded)*coefy1) + (YRZonesData.getZFinImpact(i+1,j+1, heightRounded) * coefy2);
    zFinImpact = (zFinImpactPrec*coefhollow1) + (zFinImpactNext*coefhollow2);

    float zFinTubePrec = (YRZonesData.getZFinTube(i,j,heightRounded)*coefy1) + (YRZonesData.getZFinTube(i, j + 1, heightRounded) * coefy2);
    float zFinTubeNext = (YRZonesData.getZFinTube(i + 1, j, heightRounded) * coefy1) + (YRZonesData.getZFinTube(i + 1, j + 1, heightRounded) * coefy2);
    zFinTube = (zFinTubePrec*coefhollow1) + (zFinTubeNext*coefhollow2);

    float yMaxPrec = (YRZonesData.getYMax(i,j,heightRounded)*coefy1) + (YRZonesData.getYMax(i,j+1, heightRounded) * coefy2);
    float yMaxNext = (YRZonesData.getYMax(i+1, j, heightRounded) * coefy1) + (YRZonesData.getYMax(i + 1, j + 1, heightRounded) * coefy2);
    yMax = (yMaxPrec*coefhollow1) + (yMaxNext*coefhollow2);

    // This uses the unclamped stateAndTime. From 5 to 6, zMousse shrinks linearly from zImpact to
    // 0 (5.4 gives 0.6 times zImpact), and it stays 0 from 6 on.
    if (stateAndTime >= 5) {
      coefy2 = stateAndTime - 5;
      coefy2 = Mathf.Min(coefy2, 1f);
      zMousse = zImpact - zImpact * coefy2;
    }
    else {
      zMousse = zImpact;
    }

    // The conversion comes last, so zMousse is derived from zImpact in the same units and every
    // value is scaled exactly once.
    zImpact *= YRWaveDisplay.WORLD_TO_METERS;
    zFinImpact *= YRWaveDisplay.WORLD_TO_METERS;
    zFinTube *= YRWaveDisplay.WORLD_TO_METERS;
    yMax *= YRWaveDisplay.WORLD_TO_METERS;
    zMousse *= YRWaveDisplay.WORLD_TO_METERS;
  }
}
