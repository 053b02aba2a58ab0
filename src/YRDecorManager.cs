/*
 * Builds the scenery around the wave from an XML description and keeps it moving with the rider.
 * loadDecor destroys the objects from the previous load, instantiates a beach prefab and any item
 * prefabs from Resources under the decor root found at construction, records them in
 * __decorObjects, then applies optional sun and sky settings. update, called each frame,
 * recomputes the decor root's local position from three things: the rider's x travel since the
 * first update, the camera's z travel since it was found, and the wave's deferlement value.
 * clearDecor destroys everything loadDecor recorded.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

public class YRDecorManager
{
    //Global objects
    protected GameObject __decorMainGO;
    /// <summary>
    /// Found lazily in update, which retries the lookup every frame until it succeeds.
    /// </summary>
    protected GameObject __camera;

    //Decor objects
    protected List<GameObject> __decorObjects;

    //Start position of the main rider
    protected float __riderStartX;

    //Start position of the camera
    protected float __cameraStartZ;

    /// <summary>
    /// Constructor
    /// </summary>
    public YRDecorManager()
    {
        __decorObjects = new List<GameObject>();
        // float.MinValue marks the start as not captured yet; update replaces it with the rider's
        // x on its first call, and nothing here resets it, so later loadDecor calls keep the same
        // start.
        __riderStartX = float.MinValue;
        __cameraStartZ = float.MinValue;

        // Every decor object is parented to this root and update moves it, so loadDecor and update
        // both require this path to exist in the scene.
        __decorMainGO = GameObject.Find("/Engine/Environment/Decors");

        clearDecor();


    }

    /// <summary>
    /// Clears all the decor objects from the scene
    /// </summary>
    public void clearDecor()
    {
        foreach (GameObject go in __decorObjects)
        {
            // Unity objects destroyed elsewhere compare equal to null, so they are skipped rather
            // than destroyed twice.
            if (go != null)
            {
                GameObject.DestroyImmediate(go);
            }
        }

        __decorObjects.Clear();
    }

    /// <summary>
    /// Decodes an XMl decor text and loads all the objects in the 3D spot
    /// </summary>
    public void loadDecor(string _xmlText)
    {
        // Each load replaces the previous decor entirely, so objects from the last load are
        // destroyed first.
        clearDecor();
        
        XmlDocument document = new XmlDocument();
        // With no resolver, external resources referenced by the XML text are not fetched while
        // parsing.
        document.XmlResolver = null;
        document.LoadXml(_xmlText);

        XmlNode mainNode = document.DocumentElement;

        XmlNodeList decorNodes = mainNode.SelectNodes("/answer/decor");
        if (decorNodes == null)
        {
            return;
        }
        XmlNode beachNode = null;
        XmlNode itemsNode = null;
        // Only the first decor node with a beach_style child and the first other decor node with
        // item children are used; a node holding both is taken as the beach node, so its items are
        // ignored.
        for (int i = 0; i < decorNodes.Count; i++)
        {
            XmlNode decorNode = decorNodes.Item(i);
            if (beachNode == null && decorNode.SelectSingleNode("beach_style") != null)
            {
                beachNode = decorNodes.Item(i);
                continue;
            }
            else if (itemsNode == null && decorNode.SelectSingleNode("item") != null)
            {
                itemsNode = decorNodes.Item(i);
                continue;
            }
        }

        if (beachNode != null)
        {
            XmlNode beach = beachNode.SelectSingleNode("beach_style");
           if (beach.Attributes != null && beach.Attributes["prefabName"] != null)
            {
                GameObject go = GameObject.Instantiate(Resources.Load(beach.Attributes["prefabName"].Value)) as GameObject;
                go.name = "Beach_Style";
                // Once prefabName is present, posX, posY and posZ are required here, and unlike
                // item positions they are used as-is, without WORLD_TO_METERS.
                go.transform.position = new Vector3(float.Parse(beach.Attributes["posX"].Value, CultureInfo.InvariantCulture), float.Parse(beach.Attributes["posY"].Value, CultureInfo.InvariantCulture), float.Parse(beach.Attributes["posZ"].Value, CultureInfo.InvariantCulture));
                go.transform.rotation = Quaternion.Euler(Vector3.zero);
                go.transform.localScale = Vector3.one;
                // Assigning the parent after the position keeps the world position just set.
                go.transform.parent = __decorMainGO.transform;
                __decorObjects.Add(go);
            }
        }

        if (itemsNode != null)
        {
            XmlNodeList itemsNodeList = itemsNode.SelectNodes("item");

            // Unlike the sun block, parse failures in this loop are not caught: they leave
            // loadDecor early, keeping the objects already created in __decorObjects and skipping
            // the sun settings.
            for (int i = 0; i < itemsNodeList.Count; i++)
            {
                XmlNode decorItem = itemsNodeList.Item(i);

                if (decorItem != null && decorItem.Attributes != null && decorItem.Attributes["prefabName"] != null)
                {
                    // Instantiate keeps the prefab's own rotation and scale, which the rotation
                    // and scale steps below build on.
                    GameObject go = GameObject.Instantiate(Resources.Load(decorItem.Attributes["prefabName"].Value)) as GameObject;

                    if (decorItem.Attributes["name"] != null)
                    {
                        go.name = decorItem.Attributes["name"].Value;
                    }

                    Vector3 pos = Vector3.zero;
                    Quaternion rots = Quaternion.Euler(Vector3.zero);
                    // Scale defaults to 100 (no change) when any scale attribute is missing.
                    Vector3 scale = Vector3.one * 100;

                    //Centimeters => meters
                    if (decorItem.Attributes["posX"] != null && decorItem.Attributes["posY"] != null &&
                        decorItem.Attributes["posZ"] != null)
                    {
                        pos = new Vector3(float.Parse(decorItem.Attributes["posX"].Value, CultureInfo.InvariantCulture),
                        float.Parse(decorItem.Attributes["posY"].Value, CultureInfo.InvariantCulture),
                        float.Parse(decorItem.Attributes["posZ"].Value, CultureInfo.InvariantCulture)) * YRWaveDisplay.WORLD_TO_METERS;
                    }

                    if (decorItem.Attributes["rotX"] != null && decorItem.Attributes["rotY"] != null &&
                        decorItem.Attributes["rotZ"] != null)
                    {
                        rots = Quaternion.Euler(new Vector3(float.Parse(decorItem.Attributes["rotX"].Value, CultureInfo.InvariantCulture),
                            float.Parse(decorItem.Attributes["rotY"].Value, CultureInfo.InvariantCulture),
                            float.Parse(decorItem.Attributes["rotZ"].Value, CultureInfo.InvariantCulture)));
                    }


                    if (decorItem.Attributes["scaleX"] != null && decorItem.Attributes["scaleY"] != null &&
                        decorItem.Attributes["scaleZ"] != null)
                    {
                        scale = new Vector3(float.Parse(decorItem.Attributes["scaleX"].Value, CultureInfo.InvariantCulture),
                            float.Parse(decorItem.Attributes["scaleY"].Value, CultureInfo.InvariantCulture),
                            float.Parse(decorItem.Attributes["scaleZ"].Value, CultureInfo.InvariantCulture));
                    }


                    go.transform.position = pos;

                    // The x and z quaternion components are both zero exactly for a pure Y
                    // rotation, the identity default included; for example rotY=90 alone gives (0,
                    // 0.707, 0, 0.707), so the prefab keeps its own rotation and gains 90 degrees
                    // about its local up, while any X or Z rotation replaces the prefab's rotation
                    // outright.
                    if (rots.x != 0 || rots.z != 0)
                    {
                        go.transform.rotation = rots;
                    }
                    else
                    {
                        // The Rotate amount is the Y euler angle of rots, in degrees; it is used
                        // only when the x and z components are zero.
                        go.transform.Rotate(Vector3.up, rots.eulerAngles.y);
                    }

                    // Scale values act as percentages of the prefab's own scale: scaleX=50 halves
                    // its x scale and 200 doubles it.
                    go.transform.localScale = Vector3.Scale(go.transform.localScale, new Vector3(scale.x / 100, scale.y / 100, scale.z / 100));
                    go.transform.parent = __decorMainGO.transform;
                    __decorObjects.Add(go);
                }
            }
        }
        //end of decodeDecor

        XmlNode sunNode = mainNode.SelectSingleNode("/answer/sun");

        // The sun settings are applied one after another inside a single try, so a bad value logs
        // one error, keeps the settings applied before it and skips those after it.
        if (sunNode != null)
        {
            try
            {
                if (sunNode.Attributes["color"] != null)
                {
                    YREnvironment.Instance.sun.SetSunColor(sunNode.Attributes["color"].Value);
                }

                if (sunNode.Attributes["intensity"] != null)
                {
                    YREnvironment.Instance.sun.SetSunIntensity(float.Parse(sunNode.Attributes["intensity"].Value, CultureInfo.InvariantCulture));
                }

                if (sunNode.Attributes["orientation"] != null)
                {
                    char[] chars = new char[] { ',' };
                    // Parentheses are stripped and the rest is split on commas, so "(10,20,30)"
                    // gives 10, 20 and 30; parts beyond the third are ignored and fewer than three
                    // skip the orientation.
                    string[] coords = sunNode.Attributes["orientation"].Value.Replace("(", string.Empty).Replace(")", string.Empty).Split(chars);

                    if (coords != null && coords.Length >= 3)
                    {
                        YREnvironment.Instance.sun.SetSunOrientation(new Vector3(float.Parse(coords[0], CultureInfo.InvariantCulture),
                                                            float.Parse(coords[1], CultureInfo.InvariantCulture),
                                                            float.Parse(coords[2], CultureInfo.InvariantCulture)));
                    }
                }

                if (sunNode.Attributes["skybox"] != null)
                {
                    YREnvironment.Instance.sky.ChangeWeather(sunNode.Attributes["skybox"].Value);
                }

                if (sunNode.Attributes["skyOrientation"] != null)
                {
                    YREnvironment.Instance.sky.SetSkyOrientation(float.Parse(sunNode.Attributes["skyOrientation"].Value, CultureInfo.InvariantCulture));
                }
            }
            catch (System.Exception)
            {
                Debug.LogError("[DECORS MANAGER] Unable to load Environment info of Wave");
            }
        }
    }

    /// <summary>
    /// To call each frame
    /// </summary>
    /// <param name="_waveCtrl">WaveCtrl instance</param>
    /// <param name="_riderCtrl">RiderCtrl instance</param>
    public void update(YRWaveCtrl _waveCtrl, YRRiderCtrl _riderCtrl)
    {
        // The first update fixes the reference x, and all later scrolling is measured against it.
        if (__riderStartX == float.MinValue)
        {
            __riderStartX = _riderCtrl.x;
        }

        if (__camera == null)
        {
            // Its z at the moment it is first found becomes the reference for the camera term
            // below.
            __camera = GameObject.Find("/Game/CamerasRoot/cam_main");

            if (__camera != null)
            {
                __cameraStartZ = __camera.transform.position.z;
            }
        }

        //horizontal scrolling => rider moving thorugh the wave
        Vector3 scrollingValue = __decorMainGO.transform.forward.normalized * -1 *
                                        (__riderStartX - _riderCtrl.x) *
                                        YRWaveDisplay.METERS_TO_WORLD;

        // The scroll term above moves the root backward along its forward axis by the rider's x
        // travel: a rider starting at 10 and now at 14 gives (10 - 14) = -4, so the root moves 4 *
        // METERS_TO_WORLD along forward; the deferlement term likewise moves it along its negative
        // right axis.
        Vector3 deferlementTranslation = __decorMainGO.transform.right.normalized * -1 *
                                            _waveCtrl.getYDeferlement() *
                                            YRWaveDisplay.METERS_TO_WORLD;

        // This line needs the camera found above; it is skipped while the camera is still missing.
        if (__camera != null)
        {
            scrollingValue += __decorMainGO.transform.forward.normalized * 1 * (__camera.transform.position.z - __cameraStartZ);
        }

        // The position is rebuilt from zero each frame rather than accumulated, so it depends only
        // on the current values and the captured starts.
        __decorMainGO.transform.localPosition = (new Vector3(0, 0, 0)) + scrollingValue + deferlementTranslation;
    }
}
