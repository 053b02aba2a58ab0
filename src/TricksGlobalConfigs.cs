/*
 * Holds trick tuning values as inspector-editable fields and converts them to and from a nested
 * JSON object. ToJson builds one sub-object per trick, each filled by its own private helper, and
 * InitFromJson reads the same sub-objects back through matching Init helpers. Section names and
 * field keys must therefore stay identical on both sides for values to round-trip. The two spins
 * carry paired balance, speed and rotation-time values; the other six tricks carry a projection
 * vector plus paired balance and speed values.
 */
using UnityEngine;

/// <summary>
/// Overrides ToJson and InitFromJson, so code holding a GlobalConfigSection reaches this class's
/// serialization through those two calls.
/// </summary>
public class TricksGlobalConfigs : GlobalConfigSection
{
    /// <summary>
    /// Neither ToJson nor InitFromJson touches this field, so it keeps its default of 1 unless it
    /// is changed in the inspector.
    /// </summary>
    [Tooltip("Distance from the lip from where you can launch air tricks")]
    [Header("Global")]
    public float maxDeltaHeightAirTrick = 1f;

    /// <summary>
    /// Range limits only the inspector slider. Values loaded through InitFromJson are stored
    /// without clamping, so a JSON value of 150 lands here as 150.
    /// </summary>
    [Header("Forward Spin")]
    [Range(0, 100)]
    public float balanceLoss0ForwardSpin = 30f;
    [Range(0, 100)]
    public float balanceLoss100ForwardSpin = 10f;
    [Range(0, 10)]
    public float speedLoss0ForwardSpin = 2f;
    [Range(0, 10)]
    public float speedLoss100ForwardSpin = 1f;
    /// <summary>
    /// The slider floor of 0.1 stops the inspector from setting a zero rotation time; JSON input is
    /// not held to it.
    /// </summary>
    [Range(.1f, 3f)]
    public float rotationTime0ForwardSpin = 1.5f;
    [Range(.1f, 3f)]
    public float rotationTime100ForwardSpin = .7f;
    
    /// <summary>
    /// Same shape as Forward Spin; only the defaults differ, with higher speed losses (3 and 2) and
    /// a slower 100 rotation time (0.9 against 0.7).
    /// </summary>
    [Header("Reverse Spin")]
    [Range(0, 100)]
    public float balanceLoss0ReverseSpin = 30f;
    [Range(0, 100)]
    public float balanceLoss100ReverseSpin = 10f;
    [Range(0, 10)]
    public float speedLoss0ReverseSpin = 3f;
    [Range(0, 10)]
    public  float speedLoss100ReverseSpin = 2f;
    [Range(.1f, 3f)]
    public float rotationTime0ReverseSpin = 1.5f;
    [Range(.1f, 3f)]
    public float rotationTime100ReverseSpin = .9f;

    /// <summary>
    /// Projection vectors have no Range attribute, so any components are accepted. From here down,
    /// each trick has a projection and no rotation time.
    /// </summary>
    [Header("Rollo")]
    public Vector3 projectionRollo = new Vector3(0, .5f, 1);
    [Range(0, 100)]
    public float balanceLoss0Rollo = 30f;
    [Range(0, 100)]
    public float balanceLoss100Rollo = 10f;
    [Range(0, 10)]
    public float speedLoss0Rollo = 4.5f;
    [Range(0, 10)]
    public float speedLoss100Rollo = 2f;
    
    /// <summary>
    /// The three air tricks have negative x components (-15, -18, -10), while Rollo, Backflip and
    /// ARS have an x of 0.
    /// </summary>
    [Header("Invert Air")]
    public Vector3 projectionInvertAir = new Vector3(-15f, 1f, 1f);
    [Range(0, 100)]
    public float balanceLoss0InvertAir = 40f;
    [Range(0, 100)]
    public float balanceLoss100InvertAir = 20f;
    [Range(0, 10)]
    public float speedLoss0InvertAir = 6.5f;
    [Range(0, 10)]
    public float speedLoss100InvertAir = 4f;
    
    [Header("Forward Air")]
    public Vector3 projectionForwardAir = new Vector3(-18f, .8f, .5f);
    [Range(0, 100)]
    public float balanceLoss0ForwardAir = 40f;
    [Range(0, 100)]
    public float balanceLoss100ForwardAir = 20f;
    [Range(0, 10)]
    public float speedLoss0ForwardAir = 5f;
    [Range(0, 10)]
    public float speedLoss100ForwardAir = 2f;

    /// <summary>
    /// Reverse Air has the highest speed-loss default at 0, namely 7; its 100 value of 4 ties with
    /// Invert Air and Backflip.
    /// </summary>
    [Header("Reverse Air")]
    public Vector3 projectionReverseAir = new Vector3(-10f, 1f, .8f);
    [Range(0, 100)]
    public float balanceLoss0ReverseAir = 40f;
    [Range(0, 100)]
    public float balanceLoss100ReverseAir = 20f;
    [Range(0, 10)]
    public float speedLoss0ReverseAir = 7f;
    [Range(0, 10)]
    public float speedLoss100ReverseAir = 4f;

    /// <summary>
    /// Backflip's default projection has the smallest y of all tricks here, 0.25.
    /// </summary>
    [Header("Backflip")]
    public Vector3 projectionBackflip = new Vector3(0, .25f, 1f);
    [Range(0, 100)]
    public float balanceLoss0Backflip = 40f;
    [Range(0, 100)]
    public float balanceLoss100Backflip = 20f;
    [Range(0, 10)]
    public float speedLoss0Backflip = 6.5f;
    [Range(0, 10)]
    public float speedLoss100Backflip = 4;

    /// <summary>
    /// ARS defaults to the same projection as Rollo, (0, 0.5, 1), but with the larger balance
    /// losses of 40 and 20.
    /// </summary>
    [Header("ARS")]
    public Vector3 projectionARS = new Vector3(0, .5f, 1f);
    [Range(0, 100)]
    public float balanceLoss0ARS = 40f;
    [Range(0, 100)]
    public float balanceLoss100ARS = 20f;
    [Range(0, 10)]
    public float speedLoss0ARS = 5.5f;
    [Range(0, 10)]
    public float speedLoss100ARS = 3;

    /// <summary>
    /// Builds a fresh object on each call. The section names written here, such as "forwardSpin"
    /// and "ars", are the ones InitFromJson looks up.
    /// </summary>
    public override JSONObject ToJson()
    {
        JSONObject json = new JSONObject();
        
        json.AddField("forwardSpin", ForwardSpinToJSon());
        json.AddField("reverseSpin", ReverseSpinToJSon());
        json.AddField("rollo", RolloToJSon());
        json.AddField("invertAir", InvertAirToJSon());
        json.AddField("forwardAir", ForwardAirToJSon());
        json.AddField("reverseAir", ReverseAirToJSon());
        json.AddField("backflip", BackflipToJSon());
        json.AddField("ars", ARSToJSon());

        return json;
    }

    /// <summary>
    /// Keys repeat the full field name, suffix included, and match the keys InitForwardSpinFromJson
    /// reads, so renaming one side alone breaks the round trip.
    /// </summary>
    private JSONObject ForwardSpinToJSon()
    {
        JSONObject json = new JSONObject();

        json.AddField("balanceLoss0ForwardSpin", balanceLoss0ForwardSpin);
        json.AddField("balanceLoss100ForwardSpin", balanceLoss100ForwardSpin);
        json.AddField("speedLoss0ForwardSpin", speedLoss0ForwardSpin);
        json.AddField("speedLoss100ForwardSpin", speedLoss100ForwardSpin);
        json.AddField("rotationTime0ForwardSpin", rotationTime0ForwardSpin);
        json.AddField("rotationTime100ForwardSpin", rotationTime100ForwardSpin);

        return json;
    }
    
    private JSONObject ReverseSpinToJSon()
    {
        JSONObject json = new JSONObject();

        json.AddField("balanceLoss0ReverseSpin", balanceLoss0ReverseSpin);
        json.AddField("balanceLoss100ReverseSpin", balanceLoss100ReverseSpin);
        json.AddField("speedLoss0ReverseSpin", speedLoss0ReverseSpin);
        json.AddField("speedLoss100ReverseSpin", speedLoss100ReverseSpin);
        json.AddField("rotationTime0ReverseSpin", rotationTime0ReverseSpin);
        json.AddField("rotationTime100ReverseSpin", rotationTime100ReverseSpin);

        return json;
    }
    
    private JSONObject RolloToJSon()
    {
        JSONObject json = new JSONObject();

        // The vector is nested through JSONTemplates.FromVector3, which InitRolloFromJson reverses
        // with JSONTemplates.ToVector3; the scalars are added directly as numbers.
        json.AddField("projectionRollo", JSONTemplates.FromVector3(projectionRollo));
        json.AddField("balanceLoss0Rollo", balanceLoss0Rollo);
        json.AddField("balanceLoss100Rollo", balanceLoss100Rollo);
        json.AddField("speedLoss0Rollo", speedLoss0Rollo);
        json.AddField("speedLoss100Rollo", speedLoss100Rollo);

        return json;
    }
    
    private JSONObject InvertAirToJSon()
    {
        JSONObject json = new JSONObject();

        json.AddField("projectionInvertAir", JSONTemplates.FromVector3(projectionInvertAir));
        json.AddField("balanceLoss0InvertAir", balanceLoss0InvertAir);
        json.AddField("balanceLoss100InvertAir", balanceLoss100InvertAir);
        json.AddField("speedLoss0InvertAir", speedLoss0InvertAir);
        json.AddField("speedLoss100InvertAir", speedLoss100InvertAir);

        return json;
    }
    
    private JSONObject ForwardAirToJSon()
    {
        JSONObject json = new JSONObject();

        json.AddField("projectionForwardAir", JSONTemplates.FromVector3(projectionForwardAir));
        json.AddField("balanceLoss0ForwardAir", balanceLoss0ForwardAir);
        json.AddField("balanceLoss100ForwardAir", balanceLoss100ForwardAir);
        json.AddField("speedLoss0ForwardAir", speedLoss0ForwardAir);
        json.AddField("speedLoss100ForwardAir", speedLoss100ForwardAir);

        return json;
    }
    
    private JSONObject ReverseAirToJSon()
    {
        JSONObject json = new JSONObject();

        json.AddField("projectionReverseAir", JSONTemplates.FromVector3(projectionReverseAir));
        json.AddField("balanceLoss0ReverseAir", balanceLoss0ReverseAir);
        json.AddField("balanceLoss100ReverseAir", balanceLoss100ReverseAir);
        json.AddField("speedLoss0ReverseAir", speedLoss0ReverseAir);
        json.AddField("speedLoss100ReverseAir", speedLoss100ReverseAir);

        return json;
    }
    
    private JSONObject BackflipToJSon()
    {
        JSONObject json = new JSONObject();

        json.AddField("projectionBackflip", JSONTemplates.FromVector3(projectionBackflip));
        json.AddField("balanceLoss0Backflip", balanceLoss0Backflip);
        json.AddField("balanceLoss100Backflip", balanceLoss100Backflip);
        json.AddField("speedLoss0Backflip", speedLoss0Backflip);
        json.AddField("speedLoss100Backflip", speedLoss100Backflip);

        return json;
    }
    
    private JSONObject ARSToJSon()
    {
        JSONObject json = new JSONObject();

        json.AddField("projectionARS", JSONTemplates.FromVector3(projectionARS));
        json.AddField("balanceLoss0ARS", balanceLoss0ARS);
        json.AddField("balanceLoss100ARS", balanceLoss100ARS);
        json.AddField("speedLoss0ARS", speedLoss0ARS);
        json.AddField("speedLoss100ARS", speedLoss100ARS);

        return json;
    }

    /// <summary>
    /// Hands each section to its own reader under the same name ToJson used. Renaming a section on
    /// only one side leaves the other side reading a different key.
    /// </summary>
    public override void InitFromJson(JSONObject json)
    {
        InitForwardSpinFromJson(json.GetField("forwardSpin"));
        InitReverseSpinFromJson(json.GetField("reverseSpin"));
        InitRolloFromJson(json.GetField("rollo"));
        InitInvertAirFromJson(json.GetField("invertAir"));
        InitForwardAirFromJson(json.GetField("forwardAir"));
        InitReverseAirFromJson(json.GetField("reverseAir"));
        InitBackflipFromJson(json.GetField("backflip"));
        InitARSFromJson(json.GetField("ars"));
    }

    /// <summary>
    /// Reads into the fields by reference, one call per value, using the same keys that
    /// ForwardSpinToJSon writes.
    /// </summary>
    private void InitForwardSpinFromJson(JSONObject json)
    {
        json.GetField(ref balanceLoss0ForwardSpin, "balanceLoss0ForwardSpin");
        json.GetField(ref balanceLoss100ForwardSpin, "balanceLoss100ForwardSpin");
        json.GetField(ref speedLoss0ForwardSpin, "speedLoss0ForwardSpin");
        json.GetField(ref speedLoss100ForwardSpin, "speedLoss100ForwardSpin");
        json.GetField(ref rotationTime0ForwardSpin, "rotationTime0ForwardSpin");
        json.GetField(ref rotationTime100ForwardSpin, "rotationTime100ForwardSpin");
    }
    
    private void InitReverseSpinFromJson(JSONObject json)
    {
        json.GetField(ref balanceLoss0ReverseSpin, "balanceLoss0ReverseSpin");
        json.GetField(ref balanceLoss100ReverseSpin, "balanceLoss100ReverseSpin");
        json.GetField(ref speedLoss0ReverseSpin, "speedLoss0ReverseSpin");
        json.GetField(ref speedLoss100ReverseSpin, "speedLoss100ReverseSpin");
        json.GetField(ref rotationTime0ReverseSpin, "rotationTime0ReverseSpin");
        json.GetField(ref rotationTime100ReverseSpin, "rotationTime100ReverseSpin");
    }
    
    private void InitRolloFromJson(JSONObject json)
    {
        // Unlike the scalars, the projection is assigned directly from ToVector3's result rather
        // than read by reference.
        JSONObject projectionRolloJson = json.GetField("projectionRollo");
        projectionRollo = JSONTemplates.ToVector3(projectionRolloJson);
        
        json.GetField(ref balanceLoss0Rollo, "balanceLoss0Rollo");
        json.GetField(ref balanceLoss100Rollo, "balanceLoss100Rollo");
        json.GetField(ref speedLoss0Rollo, "speedLoss0Rollo");
        json.GetField(ref speedLoss100Rollo, "speedLoss100Rollo");
    }
    
    private void InitInvertAirFromJson(JSONObject json)
    {
        JSONObject projectionInvertAirJson = json.GetField("projectionInvertAir");
        projectionInvertAir = JSONTemplates.ToVector3(projectionInvertAirJson);
        
        json.GetField(ref balanceLoss0InvertAir, "balanceLoss0InvertAir");
        json.GetField(ref balanceLoss100InvertAir, "balanceLoss100InvertAir");
        json.GetField(ref speedLoss0InvertAir, "speedLoss0InvertAir");
        json.GetField(ref speedLoss100InvertAir, "speedLoss100InvertAir");
    }
    
    private void InitForwardAirFromJson(JSONObject json)
    {
        JSONObject projectionForwardAirJson = json.GetField("projectionForwardAir");
        projectionForwardAir = JSONTemplates.ToVector3(projectionForwardAirJson);

        json.GetField(ref balanceLoss0ForwardAir, "balanceLoss0ForwardAir");
        json.GetField(ref balanceLoss100ForwardAir, "balanceLoss100ForwardAir");
        json.GetField(ref speedLoss0ForwardAir, "speedLoss0ForwardAir");
        json.GetField(ref speedLoss100ForwardAir, "speedLoss100ForwardAir");
    }
    
    private void InitReverseAirFromJson(JSONObject json)
    {
        JSONObject projectionReverseAirJson = json.GetField("projectionReverseAir");
        projectionReverseAir = JSONTemplates.ToVector3(projectionReverseAirJson);

        json.GetField(ref balanceLoss0ReverseAir, "balanceLoss0ReverseAir");
        json.GetField(ref balanceLoss100ReverseAir, "balanceLoss100ReverseAir");
        json.GetField(ref speedLoss0ReverseAir, "speedLoss0ReverseAir");
        json.GetField(ref speedLoss100ReverseAir, "speedLoss100ReverseAir");
    }
    
    private void InitBackflipFromJson(JSONObject json)
    {
        JSONObject projectionBackflipJson = json.GetField("projectionBackflip");
        projectionBackflip = JSONTemplates.ToVector3(projectionBackflipJson);
        
        json.GetField(ref balanceLoss0Backflip, "balanceLoss0Backflip");
        json.GetField(ref balanceLoss100Backflip, "balanceLoss100Backflip");
        json.GetField(ref speedLoss0Backflip, "speedLoss0Backflip");
        json.GetField(ref speedLoss100Backflip, "speedLoss100Backflip");
    }
    
    /// <summary>
    /// Last reader in the sequence; like the other projection tricks, it reads the vector first and
    /// then the four balance and speed values.
    /// </summary>
    private void InitARSFromJson(JSONObject json)
    {
        JSONObject projectionARSJson = json.GetField("projectionARS");
        projectionARS = JSONTemplates.ToVector3(projectionARSJson);
        
        json.GetField(ref balanceLoss0ARS, "balanceLoss0ARS");
        json.GetField(ref balanceLoss100ARS, "balanceLoss100ARS");
        json.GetField(ref speedLoss0ARS, "speedLoss0ARS");
        json.GetField(ref speedLoss100ARS, "speedLoss100ARS");
    }
}
