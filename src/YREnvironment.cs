/*
 * Keeps one scene-wide component that gathers references to the sky, sun, clapots, wave shader
 * pilot and particle transforms in Awake, then forwards rider state and XML look settings to them.
 * The Instance property finds or creates that component lazily, and the XML loaders reach the
 * shader, sun and sky through Instance. SetJumps shifts trail and crest particles back for each
 * jump. The loaders parse shader factors, hex colors and sun and sky settings as invariant-culture
 * numbers. Most methods use the Awake references without null checks, so the matching objects must
 * exist before those methods are called.
 */
using System;
using System.Globalization;
using System.Xml;

using UnityEngine;

/**
 * Environment Singleton
 * Singleton provides same object instance to each of the classes.
 * */
public class YREnvironment: MonoBehaviour {
    #region Singleton Struff
    private static YREnvironment mInstance;
    /// <summary>
    /// Unity's overloaded == treats a destroyed component as null, so the lookup runs again in that
    /// case. It tries any active YREnvironment first, then a GameObject named after the type, and
    /// creates one if both fail; the component is added to whichever object it gets.
    /// </summary>
    public static YREnvironment Instance {
        get {
            if (mInstance == null) {
                mInstance = (YREnvironment)FindObjectOfType(typeof(YREnvironment));
                if (mInstance == null) {
                    string instanceName = typeof(YREnvironment).ToString();
                    GameObject instanceGO = GameObject.Find(instanceName);
                    if (instanceGO == null) {
                        instanceGO = new GameObject();
                        instanceGO.name = instanceName;
                    }
                    mInstance = instanceGO.AddComponent<YREnvironment>();
                }
            }
            return mInstance;
        }
    }
    #endregion Singleton Struff

    public YRSky sky { get; set;}
    public YRSun sun { get; set;}
    public GameObject wavePatch { get; set; }
    public YRClapots clapots { get; set; }
    public YRWaveShaderPilot waveShader { get; set; }
    public Transform waveParticlesTr { get; set; }
    public Transform crestsParticlesTr { get; set; }
    public ParticleEmitter crestsParticlesEmitter { get; set; }
    public Transform trailParticlesTr { get; set; }

    public ParticleEmitter trailParticlesEmitter { get; set; }
    public Color waveMainColor { get; set; }
    public Color waveReflectColor { get; set; }

    void Awake() {
        // This flag only gates logging; a missing child still leaves its property null.
        bool logEnvi = AppParams.Instance.logEnvironment;
        sky = GetComponentInChildren<YRSky>();
        if (sky == null && logEnvi) {
            Debug.LogWarning("Unable to find Sky");
        }

        sun = GetComponentInChildren<YRSun>();
        if (sun == null && logEnvi) {
            Debug.LogWarning("Unable to find Sun");
        }

        // Found by name anywhere in the scene, not only under this object, and deactivated at
        // start.
        wavePatch = GameObject.Find("wavePatchForCloseUp");
        if (wavePatch == null) {
            if (logEnvi) {
                Debug.LogWarning("Unable to find Wave Patch");
            }
        } else {
            wavePatch.SetActive(false);
        }

        clapots = GetComponentInChildren<YRClapots>();
        if (clapots == null && logEnvi) {
            Debug.LogWarning("Unable to find Clapots");
        }

        waveShader = GetComponentInChildren<YRWaveShaderPilot>();
        if (waveShader == null && logEnvi) {
            Debug.LogWarning("Unable to find Wave Shader Pilot");
        }

        // FindChild matches an exact name among direct children only, so these particle objects
        // must sit one level below this transform.
        waveParticlesTr = transform.FindChild("WaveParticles");
        if (waveParticlesTr == null && logEnvi) {
            Debug.LogWarning("Unable to find Wave Particles GameObject");
        }

        trailParticlesTr = transform.FindChild("TrailParticles");
        if (trailParticlesTr == null) {
            if (logEnvi) {
                Debug.LogWarning("Unable to find Trail Particles GameObject");
            }
        } else {
            trailParticlesEmitter = trailParticlesTr.GetComponentInChildren<ParticleEmitter>();
            if (trailParticlesEmitter == null && logEnvi) {
                Debug.LogError("Unable to find Trail Particles Emitter");
            }
        }

        crestsParticlesTr = transform.FindChild("LightCretes");
        if (crestsParticlesTr == null) {
            if (logEnvi) {
                Debug.LogWarning("Unable to find Light Cretes Particles GameObject");
            }
        } else {
            crestsParticlesEmitter = crestsParticlesTr.GetComponent<ParticleEmitter>();
            if (crestsParticlesEmitter == null && logEnvi) {
                Debug.LogError("Unable to find Cretes Particles Emitter");
            }
        }
        tmpParticles = new Particle[1000];
    }

    /// <summary>
    /// The offset is kept so that SetRiderSpeed can pass its negation to the wave shader.
    /// </summary>
    public void SetLateralOffset(float offset) {
        Vector3 lPos = waveParticlesTr.localPosition;
        lPos.z = offset;
        waveParticlesTr.localPosition = lPos;
        decalOffset = offset;
    }

    private float decalOffset;
    private Particle[] tmpParticles;
    private Particle tmpParticle;
    private Vector3 tmpParticlePos;
    /// <summary>
    /// Each jump moves every trail and crest particle 0.3 units toward negative z. For nbJump 2,
    /// decalZ is 0.6 and a particle at z 1.0 ends at 0.4. A negative count moves particles forward,
    /// and zero returns before anything is touched.
    /// </summary>
    public void SetJumps(int nbJump) {
        if(nbJump == 0) {
            return;
        } else {
            float decalZ = 0.3f * (float)nbJump;
            int increment = 1;
            // Particle is a struct, so positions are changed in the fetched array and the whole
            // array is assigned back for the emitter to take the shift.
            tmpParticles = trailParticlesEmitter.particles;
            for (int i = 0; i < tmpParticles.Length; i += increment) {
                tmpParticlePos = tmpParticles[i].position;
                tmpParticlePos.z -= decalZ;
                tmpParticles[i].position = tmpParticlePos;
            }
            trailParticlesEmitter.particles = tmpParticles;

            tmpParticles = crestsParticlesEmitter.particles;
            for (int i = 0; i < tmpParticles.Length; i+=increment) {
                tmpParticlePos = tmpParticles[i].position;
                tmpParticlePos.z -= decalZ;
                tmpParticles[i].position = tmpParticlePos;
            }
            crestsParticlesEmitter.particles = tmpParticles;

            waveShader.Jump(nbJump);
        }
    }

    public void SetRiderSpeed(float speed, float riderX) {
        waveShader.SetFactSideSpeed(speed, -decalOffset);
    }

    public void SetWaveColors(Color mainColor, Color reflectColor) {
        waveMainColor = mainColor;
        waveReflectColor = reflectColor;
    }

    public void LoadWaveShaderInfo(string _xmlWave) {
        XmlDocument xmlDoc = new XmlDocument(); // create an XML document object
        // With no resolver, LoadXml fetches no external DTDs or entities named in the string.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(_xmlWave); // load the XML document from the given string
        XmlNode rootNode = xmlDoc.DocumentElement;

        // This is an absolute path, so only a document whose root element is answer yields a color
        // node; any other root returns with no change.
        XmlNode color = rootNode.SelectSingleNode("/answer/color");
        if (color == null) {
            return;
        }
        XmlNodeList paramCollection = color.SelectNodes("param");

        if (paramCollection == null) {
            return;
        }

        // -1 marks a value that was not found, so a parsed value of -1 or below is also left
        // unapplied.
        float calmVsChoppy = -1;
        float shininess = -1;

        for (int i = 0; i < paramCollection.Count; i++) {
            XmlNode param = paramCollection[i];

            // A param without a name attribute throws, as does a matched one without a value.
            // Values must use a dot decimal such as 0.75, because parsing is culture-invariant.
            if (param.Attributes["name"].Value.Equals("_calmVSchoppy")) {
                calmVsChoppy = float.Parse(param.Attributes["value"].Value, CultureInfo.InvariantCulture);
            } else if (param.Attributes["name"].Value.Equals("_Shininess")) {
                shininess = float.Parse(param.Attributes["value"].Value, CultureInfo.InvariantCulture);
            }
        }
        if(calmVsChoppy > -1) {
            // This goes through the singleton, so the values land on Instance's wave shader even
            // when the method runs on another YREnvironment.
            Instance.waveShader.SetCalmChoppyFactor(calmVsChoppy);
        }
        if(shininess > -1) {
            Instance.waveShader.SetShininessFactor(shininess);
        }
    }

    public void LoadWaveShaderInfoLite(string _xmlWave) {
        XmlDocument xmlDoc = new XmlDocument(); // create an XML document object
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(_xmlWave); // load the XML document from the given string
        XmlNode rootNode = xmlDoc.DocumentElement;

        // The path is relative to the root, so the root may have any name. An empty result returns
        // before the sun node is read.
        XmlNodeList paramCollection = rootNode.SelectNodes("color/param");

        if (paramCollection == null || paramCollection.Count == 0) {
            return;
        }

        float calmVsChoppy = -1;
        float shininess = -1;

        for (int i = 0; i < paramCollection.Count; i++) {
            XmlNode param = paramCollection[i];

            // Every param must carry a type attribute. Type color sends its name and hex value to
            // SetColor, and the name checks run only for other types.
            if (param.Attributes["type"].Value.Equals("color")) {
                SetColor(param.Attributes["name"].Value, param.Attributes["value"].Value);
            } else if (param.Attributes["name"].Value.Equals("_calmVSchoppy")) {
                calmVsChoppy = float.Parse(param.Attributes["value"].Value, CultureInfo.InvariantCulture);
            } else if (param.Attributes["name"].Value.Equals("_Shininess")) {
                shininess = float.Parse(param.Attributes["value"].Value, CultureInfo.InvariantCulture);
            }
        }
        if (calmVsChoppy > -1) {
            Instance.waveShader.SetCalmChoppyFactor(calmVsChoppy);
        }
        if (shininess > -1) {
            Instance.waveShader.SetShininessFactor(shininess);
        }

        XmlNode sunNode = rootNode.SelectSingleNode("sun");
        if (sunNode != null) {
            if (sunNode.Attributes["color"] != null) {
                Instance.sun.SetSunColor(sunNode.Attributes["color"].Value);
            }
            if (sunNode.Attributes["intensity"] != null) {
                Instance.sun.SetSunIntensity(float.Parse(sunNode.Attributes["intensity"].Value, CultureInfo.InvariantCulture));
            }
            if (sunNode.Attributes["orientation"] != null) {
                char[] delimiters = new char[] { ',' };
                // Parentheses are stripped and the rest is split on commas, so (10,45,0) becomes
                // the vector 10, 45, 0. Fewer than three parts are ignored, and parts beyond the
                // third are dropped.
                string[] orientationStr = sunNode.Attributes["orientation"].Value.Replace("(", string.Empty).Replace(")",string.Empty).Split(delimiters);
                if(orientationStr != null && orientationStr.Length >= 3) {
                    Instance.sun.SetSunOrientation(new Vector3(float.Parse(orientationStr[0], CultureInfo.InvariantCulture), float.Parse(orientationStr[1], CultureInfo.InvariantCulture), float.Parse(orientationStr[2], CultureInfo.InvariantCulture)));
                }
            }
            if(sunNode.Attributes["skybox"] != null) {
                Instance.sky.ChangeWeather(sunNode.Attributes["skybox"].Value);
            }
            if(sunNode.Attributes["skyOrientation"] != null) {
                Instance.sky.SetInitialSkyOrientation(float.Parse(sunNode.Attributes["skyOrientation"].Value, CultureInfo.InvariantCulture));
            }
        }
    }

    public void SetColor(string name, string stringColor) {
        // Reads the first six characters as RRGGBB hex with no leading #. FF8000 gives R 255 →
        // 1.0, G 128 → about 0.502 and B 0 → 0. Shorter strings throw, and extra characters are
        // ignored.
        string strColorR = stringColor.Substring(0, 2);
        int colorR = int.Parse(strColorR,System.Globalization.NumberStyles.HexNumber);
        string strColorG = stringColor.Substring(2, 2);
        int colorG = int.Parse(strColorG, System.Globalization.NumberStyles.HexNumber);
        string strColorB = stringColor.Substring(4, 2);
        int colorB = int.Parse(strColorB, System.Globalization.NumberStyles.HexNumber);

        float div = (1.0f / 255.0f);
        float fColorR = colorR * div;
        float fColorG = colorG * div;
        float fColorB = colorB * div;
        float fColorA = 255.0f;
        Color cColor = new Color(fColorR,fColorG,fColorB,fColorA);

        waveShader.SetColor(name, cColor);
    }

    void OnDestroy() {
        // Destroying the component removes only the YRSky behaviour, not its GameObject.
        Destroy(sky);
        sky = null;
    }
}

/// <summary>
/// Serializable lets Unity store and show this pair of skybox texture and tint inside other
/// components' fields.
/// </summary>
[Serializable]
public class YRSkyInfos {
    public Texture2D skybox = null;
    public Color color = Color.white;
}
