/*
 * Turns a wave description from an XML answer into a list of key points and then into a YRWave.
 * loadWaveFromXML reads the `key_point` elements, shifts them, and pads them with three flat
 * points at the start and a far copy of the last point at the end. From the same XML it records
 * the width, peak y, largest height, start x, colour parameters and breaking way, and it sets the
 * randomness from the bottom type and the wind. One of the load methods must run before
 * generateWave, because the constructor only stores the resolution. Each generateWave call copies
 * the stored points, adds smoothed random offsets, scales the heights, lowers the hollow for the
 * wind, sorts the points by x and hands them to YRWave.generate.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

/// <summary>
/// Modèle de vague : appelé depuis le Mono de la vague  pour générer celle-ci
/// </summary>
public class YRWaveModel
{

    /// <summary>
    /// After loadWaveFromXML, slots 0 to 2 hold the flat padding points, slots 3 to n+2 hold the n
    /// XML points, and slot n+3 holds the far copy of the last XML point.
    /// </summary>
    protected YRKeyPoint[] __keyPoints;
    protected float __waveAngle;

    protected float __waveWidth;

    protected float __yMax;

    protected float __xForYMax;

    /// <summary>
    /// Stored by the constructor and passed unchanged to every YRWave built by generateWave.
    /// </summary>
    protected float __resolution;

    protected float __xDepart;

    protected float __xDepartTow;

    /// <summary>
    /// Amplitude handed to each YRKeyPoint and used to size the height jitter; it lies in [3,5] on
    /// sand and [2,4] on reef, depending on the wind.
    /// </summary>
    protected float __random;

    protected float __maxHeight;
    /// <summary>
    /// Height multiplier stored as a fraction, so an input of 100 becomes 1 and 80 becomes 0.8.
    /// </summary>
    protected float __deltaHeight;
    protected List<YRWaveParam> __params;

    protected float __windCoef;

    protected int __bottomType;

    /// <summary>
    /// Reset to 0 by loadWaveFromXML and set only if the wave element carries a breaking_way
    /// attribute; loadWaveFromXMLO leaves it as it was.
    /// </summary>
    protected int __breakingWay = 0;

    protected static int SAND_BOTTOM = 0;

    protected static int REEF_BOTTOM = 1;

    /// <summary>
    /// Divisor that maps __random onto a fraction of MAX_DELTA_H; for example, __random 4 gives 4/5
    /// × 0.1 = 0.08.
    /// </summary>
    protected static float MAX_RANDOM = 5f;

    // delta height lorsque random = max_random (ex : 10% d'agitation)
    protected static float MAX_DELTA_H = 0.1f;

    protected static float SAND_MIN_RANDOM = 3f;

    protected static float SAND_MAX_RANDOM = 5f;

    protected static float REEF_MIN_RANDOM = 2f;

    protected static float REEF_MAX_RANDOM = 4f;

    protected static float SAND_MAX_DECREASE = 3.5f;

    protected static float REEF_MAX_DECREASE = 2.5f;

    /// <summary>
    /// Added to the y of every XML key point, so the recorded peak y includes it.
    /// </summary>
    protected static float HACK_OFFSET_Y = 10f;

    /// <summary>
    /// Added to XML x values so they land after the padding points at 0, 1999.8 and 1999.9; the
    /// closing copy of the last point gets twice this value.
    /// </summary>
    protected static float HACK_OFFSET_X = 2000f;

    /// <summary>
    /// Only the resolution is set here; the other fields stay at their defaults until a load method
    /// runs.
    /// </summary>
    public YRWaveModel (float _resol){
        __resolution = _resol;
    }

    /// <summary>
    /// Charger une vague par defaut
    /// </summary>
    protected void loadDefault(){
        __waveWidth = 40f;
        __waveAngle = 0f;
        __yMax = 40f;
        __keyPoints = new YRKeyPoint[]{
            new YRKeyPoint(0f,20f,2f,1f,1f,0f),
            new YRKeyPoint(16f,40f,2f,4f,2f,0f),
            new YRKeyPoint(24f,40f,2f,5f,2f,0f),
            new YRKeyPoint(40f,20f,2f,1f,1f,0f)
        };
    }


    /// <summary>
    /// Charger la vague a partir d'un XML
    /// </summary>
    /// <param name="_xmlText">Code xml de la vague</param>
    /// <param name="_windCoef">Coefficient du vent actuel</param>
    public void loadWaveFromXML(string _xmlText,float _windCoef,int _bottomType,float _deltaHeight){
        // Fields are set before parsing, so an exception thrown by malformed XML leaves the wind,
        // bottom type and a new empty parameter list already in place.
        __deltaHeight = _deltaHeight * 0.01f;
        __bottomType = _bottomType; // 0 : sand, 1 : reef
        __windCoef = _windCoef; // entre 0 et 1
        __params = new List<YRWaveParam>();
        XmlDocument __XmlDoc = new XmlDocument();
        __XmlDoc.LoadXml(_xmlText);
        XmlNode __root = __XmlDoc.DocumentElement;
       
        // At least one /answer/wave element is required; without one, Item(0) returns null and
        // reading Attributes throws.
        XmlNodeList __nodes = __root.SelectNodes("/answer/wave");
        XmlAttributeCollection __attribs = __nodes.Item(0).Attributes;
        // Mathf.Lerp clamps the wind to [0,1]; a sand wind of 0.5 gives 4. Any bottom type other
        // than 0 or 1 keeps the __random value from an earlier load.
        if (_bottomType == SAND_BOTTOM)
        {
            __random = Mathf.Lerp(SAND_MIN_RANDOM, SAND_MAX_RANDOM, _windCoef);
        }
        else if(_bottomType == REEF_BOTTOM)
        {
            __random = Mathf.Lerp(REEF_MIN_RANDOM, REEF_MAX_RANDOM, _windCoef);
        }

        // calcul de l'angle de la vague
        __waveAngle = 0;

        setWaveParams(_xmlText);


        // on passe a la récupération des points
        __nodes = __root.SelectNodes("/answer/wave/key_point");
        // The array has room for n XML points plus four extra points. For example, with 4 points
        // whose x runs 0 to 40, the array holds 8 points at x 0, 1999.8, 1999.9, 2000 to 2040, and
        // 4040. At least one key_point is needed, or Item(0) below returns null and the read
        // throws.
        __keyPoints = new YRKeyPoint[__nodes.Count + 4];
        float yMax = 0;
        __maxHeight = 0;

        int isStart = -1;
        int cpt = 0;
        __attribs = __nodes.Item(cpt).Attributes;
        int x0 = 0;
        int x1 = 2000;
        // Each padding point is flat, with zero y, height and hollow and a lip of 1; the two near
        // x 2000 sit just before the first shifted XML point.
        __keyPoints[cpt] = new YRKeyPoint(__random, 0, 0, 0, 0, 0);
        __keyPoints[cpt].x = x0;
        __keyPoints[cpt].y = 0;
        __keyPoints[cpt].height = 0;
        __keyPoints[cpt].hollow = 0;
        __keyPoints[cpt].lipThickness = 1;
        cpt++;

        __keyPoints[cpt] = new YRKeyPoint(__random, 0, 0, 0, 0, 0);
        __keyPoints[cpt].x = x1-0.2f;
        __keyPoints[cpt].y = 0;
        __keyPoints[cpt].height = 0;
        __keyPoints[cpt].hollow = 0;
        __keyPoints[cpt].lipThickness = 1;
        cpt++;


        __keyPoints[cpt] = new YRKeyPoint(__random, 0, 0, 0, 0, 0);
        __keyPoints[cpt].x = x1-0.1f;
        __keyPoints[cpt].y = 0;
        __keyPoints[cpt].height = 0;
        __keyPoints[cpt].hollow = 0;
        __keyPoints[cpt].lipThickness = 1;
        cpt = 0;
        for (int i = 0; i < __nodes.Count; i++){
            __attribs = __nodes.Item(i).Attributes;
            __keyPoints[i + 3] = new YRKeyPoint(__random, 0, 0, 0, 0, 0);
            // The attributes x, y, h, hollow and is_start are required, since GetNamedItem returns
            // null for a missing one and reading InnerText then throws; lip is optional and
            // defaults to 1.
            __keyPoints[i + 3].x = float.Parse(__attribs.GetNamedItem("x").InnerText, CultureInfo.InvariantCulture) + HACK_OFFSET_X;
            __keyPoints[i + 3].y = (float.Parse(__attribs.GetNamedItem("y").InnerText, CultureInfo.InvariantCulture) + HACK_OFFSET_Y);
            
            if (__keyPoints[i+3].y > yMax)
            {
                yMax = __keyPoints[i+3].y;	
            }

            __keyPoints[i + 3].height = (float.Parse(__attribs.GetNamedItem("h").InnerText, CultureInfo.InvariantCulture));
            // Largest raw height from the XML, taken before any scaling; with >=, an equal later
            // value simply replaces it.
            if (__keyPoints[i + 3].height >= __maxHeight)
            {
                __maxHeight = __keyPoints[i + 3].height;
            }
            
            __keyPoints[i + 3].hollow = (float.Parse(__attribs.GetNamedItem("hollow").InnerText, CultureInfo.InvariantCulture));
            if (__attribs.GetNamedItem("lip") !=null)
            {
                __keyPoints[i + 3].lipThickness = float.Parse(__attribs.GetNamedItem("lip").InnerText, CultureInfo.InvariantCulture);
            }
            else
            {
                __keyPoints[i + 3].lipThickness = 1;
            }
            // If several points are marked 1, the last one wins; if none is marked, __xDepart
            // keeps its earlier value. The stored start x includes the 2000 offset.
            isStart = int.Parse(__attribs.GetNamedItem("is_start").InnerText);
            if (isStart == 1)
            {
                __xDepart = __keyPoints[i + 3].x;
            };
        }

        // The last XML point is copied again at twice the x offset, so it sits far to the right of
        // the shifted profile and fixes the wave width.
        int last = __nodes.Count - 1;
        __attribs = __nodes.Item(last).Attributes;
        __keyPoints[last + 4] = new YRKeyPoint(__random, 0, 0, 0, 0, 0);
        __keyPoints[last + 4].x = float.Parse(__attribs.GetNamedItem("x").InnerText, CultureInfo.InvariantCulture) + HACK_OFFSET_X*2f;
        __keyPoints[last + 4].y = (float.Parse(__attribs.GetNamedItem("y").InnerText, CultureInfo.InvariantCulture) + HACK_OFFSET_Y);
        __keyPoints[last + 4].height = (float.Parse(__attribs.GetNamedItem("h").InnerText, CultureInfo.InvariantCulture));
        __keyPoints[last + 4].hollow = (float.Parse(__attribs.GetNamedItem("hollow").InnerText, CultureInfo.InvariantCulture));
        if (__attribs.GetNamedItem("lip") != null)
        {
            __keyPoints[last + 4].lipThickness = float.Parse(__attribs.GetNamedItem("lip").InnerText, CultureInfo.InvariantCulture);
        }
        else
        {
            __keyPoints[last + 4].lipThickness = 1;
        }

        // The width is the x of that far copy, for example 40 + 4000 = 4040.
        __waveWidth = float.Parse(__attribs.GetNamedItem("x").InnerText, CultureInfo.InvariantCulture) + HACK_OFFSET_X*2f;
        
        __yMax = yMax;

        // on parcourt les paramètres des couleurs
        __nodes = __root.SelectNodes("/answer/color/param");

        for (int i = 0; i < __nodes.Count; i++)
        {
            __attribs = __nodes.Item(i).Attributes;
            string name = __attribs.GetNamedItem("name").InnerText;
            string val = __attribs.GetNamedItem("value").InnerText;
            string type = __attribs.GetNamedItem("type").InnerText;
            YRWaveParam waveParam = new YRWaveParam(type, name, val);
            __params.Add(waveParam);
        }

        XmlNode waveXml = __root.SelectSingleNode("/answer/wave");
        __breakingWay = 0;
        // The attribute is optional and is parsed with int.Parse, so a value that is not an
        // integer throws.
        if (waveXml != null && waveXml.Attributes["breaking_way"] != null)
            __breakingWay = int.Parse(waveXml.Attributes["breaking_way"].Value);

    }

    /// <summary>
    /// Génère une vague
    /// </summary>
    public YRWave generateWave()
    {
        // The angle is always 0 after either load.
        YRWave wave = new YRWave(this,__resolution,__waveWidth,__waveAngle);
        // Each call draws fresh randomness from the stored points, so two waves from the same
        // model can differ unless lockRandomWave is set.
        List<YRKeyPoint> __pointsIntermediaires = GetRandomizedKeyPoints();
        ApplyWind(__pointsIntermediaires);        
        wave.generate(__pointsIntermediaires);
        return wave;
    }

    public void ApplyWind(List<YRKeyPoint> _points)
    {
        float wind;
        if (__bottomType == SAND_BOTTOM)
        {
            // The hollow drop grows with the wind, up to 3.5 on sand; any bottom type other than
            // sand uses the reef maximum of 2.5.
            wind = Mathf.Lerp(0, SAND_MAX_DECREASE, __windCoef);
        }
        else
        {
            wind = Mathf.Lerp(0, REEF_MAX_DECREASE, __windCoef);
        }

        for (int i = 0; i < _points.Count; i++)
        {
            YRKeyPoint kp = _points[i];
            // YRKeyPoint is a reference type, so this edit changes the point held in the list. For
            // example, with sand and a wind of 0.4 the drop is 1.4, so a hollow of 3 becomes 1.6
            // and a hollow of 2 is raised to the floor of 1. The flat padding points, whose hollow
            // is 0, also end at 1.
            kp.hollow -= wind;
            if (kp.hollow <= 1)
            {
                kp.hollow = 1;
            }
        }
    }

    public List<YRKeyPoint> GetRandomizedKeyPoints()
    {
        List<YRKeyPoint> __pointsIntermediaires = new List<YRKeyPoint>(__keyPoints.Length);
        // This is the largest relative height change; for example, a __random of 5 gives 0.1, or
        // ±10%.
        float maxdeltaH = (__random / MAX_RANDOM) * MAX_DELTA_H;
        float AcceptedMaxHightWave = __deltaHeight;
        float hauteurDebutSortie = maxdeltaH;

        // When the wave is locked, the change is fixed at +maxdeltaH; otherwise Random.Range draws
        // it uniformly in [-maxdeltaH, maxdeltaH].
        if (!AppParams.Instance.lockRandomWave)
        {
            hauteurDebutSortie = Random.Range(-maxdeltaH, maxdeltaH);
        }

        float[] offsetX = new float[__keyPoints.Length];
        float[] offsetY = new float[__keyPoints.Length];
        float[] offsetHollow = new float[__keyPoints.Length];

        // tirage pour chaque point
        for (int i = 0; i < __keyPoints.Length; i++)
        {
            // Changes made below go to these new objects, not to the entries of __keyPoints. The
            // value each randomize call returns is kept as that point's raw offset.
            YRKeyPoint newKp = new YRKeyPoint(__keyPoints[i]);

            offsetX[i] = newKp.randomizeX();
            offsetY[i] = newKp.randomizeY();
            offsetHollow[i] = newKp.randomizeHollow();
            __pointsIntermediaires.Add(newKp);
        }

        int taille = 5;
        int rayon = (int)(taille * 0.5f);

        float newValX = 0;
        float newValY = 0;
        float newValHollow = 0;

        float coef;
        float total;

        float[] offsetXFinal = new float[__keyPoints.Length];
        float[] offsetYFinal = new float[__keyPoints.Length];
        float[] offsetHollowFinal = new float[__keyPoints.Length];

        // Each smoothed offset at index card is the mean of the five raw offsets from card-2 to
        // card+2. Only indices 2 to Count-3 are filled; the rest stay 0.
        for (int card = rayon; card < __pointsIntermediaires.Count-rayon; card++)
        {
            newValX = 0;
            newValY = 0;
            newValHollow = 0;
            total = 0;
            for (int offset = 0; offset < taille; offset++)
            {
                coef = (rayon + 1 - Mathf.Abs(offset - rayon));
                // Every weight ends up as 1, so the total is always 5 and the result is a plain
                // average.
                coef = 1;
                total += coef;
                newValX += offsetX[card - rayon + offset] * coef;
                newValY += offsetY[card - rayon + offset] * coef;
                newValHollow += offsetHollow[card - rayon + offset] * coef;

            }
            offsetXFinal[card] = newValX / total;
            offsetYFinal[card] = newValY / total;
            offsetHollowFinal[card] = newValHollow / total;

        }

        //On applique le random sur les points
        for (int i = rayon; i < __pointsIntermediaires.Count - rayon; i++)
        {
            // Point i takes the smoothed value stored at i-2. For example, with 8 points, points 2
            // and 3 get 0 (unfilled slots), point 4 gets the mean of raw offsets 0 to 4, and point
            // 5 gets the mean of raw offsets 1 to 5. Points 0, 1 and the last two are never
            // offset, capped or height-scaled.
            __pointsIntermediaires[i].x = __pointsIntermediaires[i].x + offsetXFinal[i- rayon];
            __pointsIntermediaires[i].y = __pointsIntermediaires[i].y + offsetYFinal[i- rayon];
            __pointsIntermediaires[i].hollow = __pointsIntermediaires[i].hollow + offsetHollowFinal[i - rayon];
            if (__pointsIntermediaires[i].hollow > 5)
            {
                __pointsIntermediaires[i].hollow = 5;
            }
            __pointsIntermediaires[i].height *= AcceptedMaxHightWave;
            // The height is scaled by the height factor and then by the random change; for
            // example, a height of 2 with a factor of 1 and a change of 0.05 becomes 2.1.
            __pointsIntermediaires[i].height += __pointsIntermediaires[i].height * hauteurDebutSortie;
        }

        //On remet les points dans l'ordre croissant en x
        YRKeyPoint left = null;
        YRKeyPoint right = null;

        int swapCount = 0;

        // The x offsets can move points past their neighbours, so a bubble sort repeats passes
        // until a pass makes no swap. Strict > keeps points with equal x in their current order.
        do
        {
            swapCount = 0;

            left = __pointsIntermediaires[0];

            for (int dec = 0; dec < __keyPoints.Length - 1; dec++)
            {
                left = __pointsIntermediaires[dec];
                right = __pointsIntermediaires[dec + 1];


                if (left.x > right.x)
                {
                    __pointsIntermediaires[dec] = right;
                    __pointsIntermediaires[dec + 1] = left;
                    swapCount++;
                }
            }
        } while (swapCount > 0);

        return __pointsIntermediaires;
    }

    /// <summary>
    /// The highest y among the XML points only, including the y offset; it never goes below 0.
    /// </summary>
    public float getYMax()
    {
        return __yMax;
    }

    public float getXForYMax()
    {
        return __xForYMax;
    }

    public float getWidth()
    {
        return __waveWidth;
    }

    public float getXDepart()
    {
        return __xDepart;
    }

    public float getMaxHeight(){
        return __maxHeight;
    }

    /// <summary>
    /// __params must already exist, as the load methods ensure, or Add throws once any colour node
    /// matches. The XPath matches `param` elements of type color at any depth.
    /// </summary>
    public void setWaveParams(string _xmlParams){
        XmlDocument __xmlParams = new XmlDocument();
        __xmlParams.LoadXml(_xmlParams);
        XmlNode __root = __xmlParams.DocumentElement;
        // on parcourt les paramètres des couleurs
      
        // selection des paramètres ayant l'attribut "type" égal "color"
        XmlNodeList __nodes = __root.SelectNodes("//param[@type='color']");
        XmlAttributeCollection __attribs;
        // The early return only logs; with no matches the loop would add nothing anyway.
        if (AppParams.Instance.logWave && __nodes.Count==0)
        {
            Debug.Log("No params wave keep same colors");
            return;
        }
        for (int i = 0; i < __nodes.Count; i++)
        {
            __attribs = __nodes.Item(i).Attributes;
            string name = __attribs.GetNamedItem("name").InnerText;
            string val = __attribs.GetNamedItem("value").InnerText;
            string type = __attribs.GetNamedItem("type").InnerText;
            YRWaveParam waveParam = new YRWaveParam(type, name, val);
            __params.Add(waveParam);
        }
    }


    public List<YRWaveParam> getWaveParams()
    {
        return __params;
    }

    public int GetBreakingWay()
    {
        return __breakingWay;
    }





    /// <summary>
    /// Charger la vague a partir d'un XML
    /// </summary>
    /// <param name="_xmlText">Code xml de la vague</param>
    /// <param name="_windCoef">Coefficient du vent actuel</param>
    public void loadWaveFromXMLO(string _xmlText, float _windCoef, int _bottomType, float _deltaHeight)
    {
        // Reads the same XML as loadWaveFromXML but keeps the XML points as they are: there are no
        // padding points, no x offset, no far copy, and breaking_way is not read.
        __deltaHeight = _deltaHeight * 0.01f;
        __bottomType = _bottomType; // 0 : sand, 1 : reef
        __windCoef = _windCoef; // entre 0 et 1
        __params = new List<YRWaveParam>();
        XmlDocument __XmlDoc = new XmlDocument();

        __XmlDoc.LoadXml(_xmlText);
        XmlNode __root = __XmlDoc.DocumentElement;


        XmlNodeList __nodes = __root.SelectNodes("/answer/wave");
        XmlAttributeCollection __attribs = __nodes.Item(0).Attributes;
        if (_bottomType == SAND_BOTTOM)
        {
            __random = Mathf.Lerp(SAND_MIN_RANDOM, SAND_MAX_RANDOM, _windCoef);
        }
        else if (_bottomType == REEF_BOTTOM)
        {
            __random = Mathf.Lerp(REEF_MIN_RANDOM, REEF_MAX_RANDOM, _windCoef);
        }

        // calcul de l'angle de la vague
        __waveAngle = 0;

        setWaveParams(_xmlText);


        // on passe a la récupération des points
        __nodes = __root.SelectNodes("/answer/wave/key_point");
        // Here the array holds exactly the n XML points, so __keyPoints.Length equals the XML
        // count.
        __keyPoints = new YRKeyPoint[__nodes.Count];
        float yMax = 0;
        __maxHeight = 0;
        for (int i = 0; i < __nodes.Count; i++)
        {

            __attribs = __nodes.Item(i).Attributes;
            __keyPoints[i] = new YRKeyPoint(__random, 0, 0, 0, 0, 0);
            __keyPoints[i].x = float.Parse(__attribs.GetNamedItem("x").InnerText, CultureInfo.InvariantCulture);
            __keyPoints[i].y = (float.Parse(__attribs.GetNamedItem("y").InnerText, CultureInfo.InvariantCulture) + HACK_OFFSET_Y);

            if (__keyPoints[i].y > yMax)
            {
                yMax = __keyPoints[i].y;
            }

            __keyPoints[i].height = (float.Parse(__attribs.GetNamedItem("h").InnerText, CultureInfo.InvariantCulture));
            if (__keyPoints[i].height >= __maxHeight)
            {
                __maxHeight = __keyPoints[i].height;
            }
            __keyPoints[i].hollow = (float.Parse(__attribs.GetNamedItem("hollow").InnerText, CultureInfo.InvariantCulture));
            if (__attribs.GetNamedItem("lip") != null)
            {
                __keyPoints[i].lipThickness = float.Parse(__attribs.GetNamedItem("lip").InnerText, CultureInfo.InvariantCulture);
            }
            else
            {
                __keyPoints[i].lipThickness = 1;
            }
            int isStart = int.Parse(__attribs.GetNamedItem("is_start").InnerText);
            if (isStart == 1)
            {
                __xDepart = __keyPoints[i].x;
            }
        }
        // __attribs still refers to the last key point, so the width is that point's raw x. If
        // there are no key points, it still refers to the wave element and that element's x is
        // read.
        __waveWidth = float.Parse(__attribs.GetNamedItem("x").InnerText, CultureInfo.InvariantCulture);
        __yMax = yMax;

        // on parcourt les paramètres des couleurs
        __nodes = __root.SelectNodes("/answer/color/param");

        for (int i = 0; i < __nodes.Count; i++)
        {
            __attribs = __nodes.Item(i).Attributes;
            string name = __attribs.GetNamedItem("name").InnerText;
            string val = __attribs.GetNamedItem("value").InnerText;
            string type = __attribs.GetNamedItem("type").InnerText;
            YRWaveParam waveParam = new YRWaveParam(type, name, val);
            __params.Add(waveParam);
        }
      
    }

}
