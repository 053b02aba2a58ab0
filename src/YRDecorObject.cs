using UnityEngine;

/// <summary>
/// Object used in the YRDecorManager
/// </summary>
public class YRDecorObject {

    /// <summary>
    /// Wraps a scene object together with its real coordinates, which are kept apart from its
    /// transform.
    /// </summary>
    protected GameObject __objectModel;

    //X position of the object in the world
    protected float __realX;

    //Y position (from the center of the module) of the object
    protected float __realY;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="_obj">Object's model</param>
    /// <param name="_x">X realt position</param>
    /// <param name="_y">Y real position</param>
    public YRDecorObject(GameObject _obj, float _x, float _y)
    {
        __objectModel = _obj;
        __realX = _x;
        __realY = _y;
    }

    /// <summary>
    /// Returns the real X position
    /// </summary>
    public float getX()
    {
        return __realX;
    }

    /// <summary>
    /// Returns the real Y position
    /// </summary>
    public float getY()
    {
        return __realY;
    }

    /// <summary>
    /// Sets the object's model's position
    /// </summary>
    public void setObjectPosition(Vector3 _pos)
    {
        __objectModel.transform.position = _pos;
    }

    /// <summary>
    /// Set the Z world Coordinate of the model
    /// </summary>
    /// <param name="_z">Z coordinate in the world</param>
    public void setObjectZ(float _z)
    {
        // Only Z changes; X and Y are read back from the current transform.
        __objectModel.transform.position = new Vector3(__objectModel.transform.position.x, __objectModel.transform.position.y, _z);
    }
}
