/*
 * Holds one bone's rotation as four quaternion components plus a Unity Quaternion built from them,
 * and an optional translation, filled either from seven floats or by parsing a semicolon-separated
 * string.
 */
using UnityEngine;
using System;

public class YRBoneData {

    public float quaternionX;
    public float quaternionY;
    public float quaternionZ;
    public float quaternionW;

    /// <summary>
    /// Mirrors the four component fields: each constructor fills it through Set after assigning
    /// them, so the two agree until either is changed directly.
    /// </summary>
    public Quaternion quaternion;

    public float translationX;
    public float translationY;
    public float translationZ;

    public YRBoneData(float _quaternionX, float _quaternionY, float _quaternionZ, float _quaternionW, float _translationX, float _translationY, float _translationZ) {
        quaternionX = _quaternionX;
        quaternionY = _quaternionY;
        quaternionZ = _quaternionZ;
        quaternionW = _quaternionW;
        quaternion.Set(quaternionX, quaternionY, quaternionZ, quaternionW);
        translationX = _translationX;
        translationY = _translationY;
        translationZ = _translationZ;
    }

    public YRBoneData(string _clob) {
        string[] stringData = _clob.Split(';');

        // Fields 0 to 3 are required and parsed with the invariant culture, so decimals must use a
        // dot whatever the device locale.
        quaternionX = (float) System.Convert.ToDouble(stringData[0], System.Globalization.CultureInfo.InvariantCulture);
        quaternionY = (float) System.Convert.ToDouble(stringData[1], System.Globalization.CultureInfo.InvariantCulture);
        quaternionZ = (float) System.Convert.ToDouble(stringData[2], System.Globalization.CultureInfo.InvariantCulture);
        quaternionW = (float) System.Convert.ToDouble(stringData[3], System.Globalization.CultureInfo.InvariantCulture);

        quaternion.Set(quaternionX, quaternionY, quaternionZ, quaternionW);

        // Translation is read only when there are at least seven fields: "0;0;0;1;1.5;2;3" gives
        // (1.5, 2, 3), while "0;0;0;1" leaves all three at 0.
        if(stringData.Length > 6) {
            translationX = (float) System.Convert.ToDouble(stringData[4], System.Globalization.CultureInfo.InvariantCulture);
            translationY = (float) System.Convert.ToDouble(stringData[5], System.Globalization.CultureInfo.InvariantCulture);
            translationZ = (float) System.Convert.ToDouble(stringData[6], System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
