/*
 * Wave controller for the zone sweep. updateZones reshapes every column of the wave mesh from
 * interpolated bone translate tables. calcZones walks one column's bones to find where a zone
 * starts and ends and appends one line per call to a text buffer. Those lines are written as
 * setZoneInfo calls with invariant-culture numbers, and getBuffer returns the whole text.
 * calcZones reads bone positions from scene objects found by name, so it measures whatever shape
 * the last update left in the scene.
 */
using UnityEngine;
using System;
using System.Globalization;

public class YRWaveCtrlZones_Surf : YRWaveCtrl
{
    //**************************** CONSTRUCTOR ******************************

    public YRWaveCtrlZones_Surf()
        : base(true) {

        __buffer = string.Empty;

        // Requires a scene object named WaveMesh that carries a YRWaveMeshCtrl when the controller
        // is built.
        __waveMesh = GameObject.Find("WaveMesh").GetComponent<YRWaveMeshCtrl>();
        __waveDisplay = new YRWaveDisplay();

        YRWaveData.InitTranslates();
        YRZonesData.InitZonesBodyboard();


        // Each per-column array has one entry per YRWaveData.NB_COLUMNS column.
        __hollows = new float[YRWaveData.NB_COLUMNS];
        __heights = new float[YRWaveData.NB_COLUMNS];

        __stateAndTimes = new float[YRWaveData.NB_COLUMNS];
        __breakingTimes = new float[YRWaveData.NB_COLUMNS];
        __hollows0to1 = new float[YRWaveData.NB_COLUMNS];
        __flatteningCoefs = new float[YRWaveData.NB_COLUMNS];
        __exploCoefs = new float[YRWaveData.NB_COLUMNS];
    }



    //**************************** METHODS ******************************

    /// <summary>
    /// Methode d'update du systeme de vague, appelle l'udpate du display pour la vue
    /// </summary>
    /// <param name="_dt"></param>
    public void updateZones(int _minXView, float _dt, float _hollow, float _height, float _pose)
    {
        __viewX = _minXView;

        // All columns get the same hollow, height and pose.
        for (int i = 0; i < YRWaveData.NB_COLUMNS; i++)
        {
            float h = _hollow;
            __hollows[i] = h;

            int hollow = (int)h;
            int hollowNextIndex;
            float hPrct = h - hollow;
            // At the last hollow index the next index equals the current one, so the blend
            // collapses onto that one table; poses work the same way.
            if (hollow < YRWaveData.NB_HOLLOW - 1)
            {
                hollowNextIndex = hollow + 1;
            }
            else
            {
                hollowNextIndex = hollow;
            }

            float height = _height;
            __heights[i] = height;

            float sate = _pose;
            __stateAndTimes[i] = sate;
            int pose = (int)sate;
            int poseNextIndex;
            if (pose < YRWaveData.NB_POSES - 1)
            {
                poseNextIndex = pose + 1;
            }
            else
            {
                poseNextIndex = pose;
            }
            float sPrct = sate - pose;

            // Blend weights: for hollow 2.25 and pose 1.0, the tables at hollow 2 and 3 get
            // weights 0.75 and 0.25, and only pose 1 counts because its fraction is 0.
            float sPrctM = 1f - sPrct;
            float hPrctM = 1f - hPrct;

            float scale = 1; //amplitude

            // The first and last bones are left out.
            for (int j = 1; j < YRWaveData.NB_BONES - 1; j++)
            {
                float xxa = YRWaveData.GetTranslateX(j, hollow, pose) * sPrctM + YRWaveData.GetTranslateX(j, hollow, poseNextIndex) * sPrct;
                float yya = YRWaveData.GetTranslateY(j, hollow, pose) * sPrctM + YRWaveData.GetTranslateY(j, hollow, poseNextIndex) * sPrct;
                float xxb = YRWaveData.GetTranslateX(j, hollowNextIndex, pose) * sPrctM + YRWaveData.GetTranslateX(j, hollowNextIndex, poseNextIndex) * sPrct;
                float yyb = YRWaveData.GetTranslateY(j, hollowNextIndex, pose) * sPrctM + YRWaveData.GetTranslateY(j, hollowNextIndex, poseNextIndex) * sPrct;

                // Bilinear blend: first across the two poses at each hollow, then across the two
                // hollows.
                float xx = xxa * hPrctM + xxb * hPrct;
                float yy = yya * hPrctM + yyb * hPrct;

                Vector3 s = __waveDisplay.updateBone(i, j, scale, scale, xx, yy, 1);

                // Each bone gets the product of the reciprocals of the x scales returned so far:
                // returns of 2 then 0.5 give scales 1, 0.5 and 1 to the first three bones.
                scale *= 1 / s.x;

            }

            //Ajustement de la hauteur dans la vue
            __waveDisplay.setColomnScale(i, height);
        }


    }

    /// <summary>
    /// Calcule la zone de la colonne et ajoute la ligne correspondante au buffer
    /// </summary>
    public void calcZones(int _numCol, float _hollow, float _height, float _pose)
    {

        // The threshold that every bone's height gap is compared against, in both search states.
        float zoneHeight = 0.468f;

        int SAND_INDEX = 0;
        int STEP_INDEX = 1;
        int SURF_INDEX = 2;


        //Initialise la water line au premier bone
        GameObject firstBone = GameObject.Find("c0" + _numCol + "_joint31");
        // The column's joint31 object gives the water line: bones begin the STEP search once their
        // x passes its x, and its y is the lowest leftPoint.y that gets written.
        Vector3 waterLine = firstBone.transform.position;

        Vector3 leftPoint = new Vector3(0, 0, 0);
        Vector3 rightPoint = new Vector3(0, 0, 0);

        bool end = false;
        int boneIndex = 1;
        // States move from SAND to STEP to SURF; -1 only marks the finish.
        int state = SAND_INDEX;

        Vector3 previousBone = new Vector3();
        Vector3 currentBone = new Vector3();
        float previousStep = 0;

        bool isFirst = true;

        //Jusqu'à ce qu'on arrive au dernier os ou on a trouvé une grand falaise sur la nouvelle vague
        while (!end && boneIndex < YRWaveData.NB_BONES)
        {
            // Positions are read from the scene each time by object name, built from c0, the
            // column number, _joint and the bone index.
            GameObject bone = GameObject.Find("c0" + _numCol + "_joint" + boneIndex);
            currentBone.x = bone.transform.position.x;
            currentBone.y = bone.transform.position.y;
            currentBone.z = bone.transform.position.z;

            // The switch happens in the same iteration, so this bone is examined by the STEP block
            // below.
            if (state == SAND_INDEX && currentBone.x > waterLine.x)
            {
                state = STEP_INDEX;
                isFirst = true;
            }

            if (state == STEP_INDEX)
            {
                int boneIndex2 = boneIndex + 1;
                bool found2 = false;
                Vector3 bone2 = new Vector3();
                Vector3 refBone = new Vector3();
                // Looks ahead for the first later bone whose x is at or left of the current bone's
                // x; refBone is the bone just before it, and if that is the very next bone,
                // refBone keeps its zero value.
                while (!found2 && boneIndex2 < YRWaveData.NB_BONES)
                {
                    GameObject _bone2 = GameObject.Find("c0" + _numCol + "_joint" + boneIndex2);

                    bone2.x = _bone2.transform.position.x;
                    bone2.y = _bone2.transform.position.y;
                    bone2.z = _bone2.transform.position.z;

                    if (bone2.x <= currentBone.x)
                    {
                        found2 = true;
                    }
                    else
                    {
                        refBone.x = bone2.x;
                        refBone.y = bone2.y;
                        refBone.z = bone2.z;
                        boneIndex2++;
                    }

                }
                //Regarder 1 decal des os et calculer si la hauteur dépasse le seuil
                //Si on trouve une falaise, on regle directement la zone sous l'os
                //Si je peut pas calculer la hauteur à l'os suivant on fait directement la zone sous l'os
                if (found2)
                {
                    // Traced: refBone (2, 3), bone2 (1, 5) and current x 1.2 give 3 + 0.2 * -2 /
                    // -1 = 3.4.
                    float previousHeight2 = refBone.y + ((currentBone.x - bone2.x) * (refBone.y - bone2.y)) / (bone2.x - refBone.x);

                    // A gap of at least zoneHeight opens the zone; on the first STEP bone, which
                    // has no earlier step height, the branch below uses the water line as
                    // leftPoint instead.
                    if (previousHeight2 - currentBone.y >= zoneHeight && !isFirst)
                    {
                        // Intersects line A, through previousBone and currentBone, with line B,
                        // through (currentBone.x, previousHeight2) and rising from previousStep
                        // over the same x span. Solving slopeA x + cstA = slopeB x + cstB gives y
                        // first and then x; equal x values or a zero slopeA give infinite or NaN
                        // floats rather than an exception.
                        float slopeA = (currentBone.y - previousBone.y) / (currentBone.x - previousBone.x);
                        float cstA = currentBone.y - slopeA * currentBone.x;
                        float slopeB = (previousHeight2 - previousStep) / (currentBone.x - previousBone.x);
                        float cstB = previousHeight2 - slopeB * currentBone.x;
                        float y = (cstB - slopeB * cstA / slopeA) / (1 - slopeB / slopeA);
                        float x = (y - cstA) / slopeA;

                        // The distance from previousBone to the intersection is scaled by
                        // zoneHeight over the earlier vertical gap. The excess, taken as a
                        // fraction of the previousBone to currentBone length, places leftPoint
                        // along that segment.
                        float distAC = (float)Math.Sqrt((previousBone.y - y) * (previousBone.y - y) + (previousBone.x - x) * (previousBone.x - x));
                        float opposite = previousStep - previousBone.y;
                        float newDistAC = zoneHeight * distAC / opposite;

                        float lastDistAC = newDistAC - distAC;

                        float distBC__ = (float)Math.Sqrt((currentBone.y - previousBone.y) * (currentBone.y - previousBone.y) + (currentBone.x - previousBone.x) * (currentBone.x - previousBone.x));
                        float prct = lastDistAC / distBC__;

                        float newYYY = prct * (currentBone.y - previousBone.y) + previousBone.y;
                        float newXXX = prct * (currentBone.x - previousBone.x) + previousBone.x;

                        leftPoint.x = newXXX;
                        leftPoint.y = newYYY;
                        state = SURF_INDEX;

                    }
                    else if (previousHeight2 - currentBone.y >= zoneHeight && isFirst)
                    {
                        leftPoint.x = waterLine.x;
                        leftPoint.y = waterLine.y;
                        state = SURF_INDEX;
                    }
                    else
                    {
                        // This height becomes previousStep for the next bone's line B.
                        previousStep = previousHeight2;
                    }
                }
                else
                {
                    // With no later bone at or left of this one, both points collapse to the water
                    // line and the search stops.
                    leftPoint.x = waterLine.x;
                    leftPoint.y = waterLine.y;
                    leftPoint.z = waterLine.z;

                    rightPoint.x = waterLine.x;
                    rightPoint.y = waterLine.y;
                    rightPoint.z = waterLine.z;

                    end = true;
                }
                isFirst = false;
            }
            // Also runs on the bone that just opened the zone, before previousBone moves on.
            if (state == SURF_INDEX)
            {
                int boneIndex2 = boneIndex + 1;
                bool found2 = false;
                Vector3 bone2 = new Vector3();
                Vector3 refBone = new Vector3();
                while (!found2 && boneIndex2 < YRWaveData.NB_BONES)
                {
                    GameObject _bone2 = GameObject.Find("c0" + _numCol + "_joint" + boneIndex2);

                    bone2.x = _bone2.transform.position.x;
                    bone2.y = _bone2.transform.position.y;
                    bone2.z = _bone2.transform.position.z;

                    if (bone2.x <= currentBone.x)
                    {
                        found2 = true;
                    }
                    else
                    {
                        refBone.x = bone2.x;
                        refBone.y = bone2.y;
                        refBone.z = bone2.z;
                        boneIndex2++;
                    }

                }
                //Si on a trouvé l'os suivant, on regarde si la hauteur depasse encore le seuil
                //Si on trouve pas d'os suivant, on construit arrive en bout de chaine        
                if (found2)
                {
                    // Same look-ahead as in STEP, but here the term is subtracted: the values
                    // traced above give 3 - 0.4 = 2.6.
                    float newHeight2 = refBone.y - ((currentBone.x - bone2.x) * (refBone.y - bone2.y)) / (bone2.x - refBone.x);


                    // A gap at or below zoneHeight closes the zone and sets rightPoint with the
                    // same intersection scheme, except that the excess is measured from the
                    // intersection to currentBone.
                    if (newHeight2 - currentBone.y <= zoneHeight)
                    {
                        float slopeA = (currentBone.y - previousBone.y) / (currentBone.x - previousBone.x);
                        float cstA = currentBone.y - slopeA * currentBone.x;
                        float slopeB = (newHeight2 - previousStep) / (currentBone.x - previousBone.x);
                        float cstB = newHeight2 - slopeB * currentBone.x;
                        float y = (cstB - slopeB * cstA / slopeA) / (1 - slopeB / slopeA);
                        float x = (y - cstA) / slopeA;
                        float distAC = (float)Math.Sqrt((previousBone.y - y) * (previousBone.y - y) + (previousBone.x - x) * (previousBone.x - x));
                        float opposite = previousStep - previousBone.y;
                        float newDistAC = zoneHeight * distAC / opposite;
                        float distBC__ = (float)Math.Sqrt((currentBone.y - y) * (currentBone.y - y) + (currentBone.x - x) * (currentBone.x - x));
                        float lastDistAC = newDistAC - distBC__;
                        float distBC___ = (float)Math.Sqrt((currentBone.y - previousBone.y) * (currentBone.y - previousBone.y) + (currentBone.x - previousBone.x) * (currentBone.x - previousBone.x));
                        float prct = lastDistAC / distBC___;

                        float newYYY = prct * (currentBone.y - previousBone.y) + previousBone.y;
                        float newXXX = prct * (currentBone.x - previousBone.x) + previousBone.x;


                        rightPoint.x = newXXX;
                        rightPoint.y = newYYY;

                        state = -1;
                        end = true;
                    }
                    else
                    {
                        previousStep = newHeight2;
                    }
                }
                else
                {
                    Debug.Log("BIZARRE !!!");
                    // With no later bone at or left of this one while in SURF, rightPoint is set
                    // to -1 on every axis and the search stops.
                    rightPoint.x = -1;
                    rightPoint.y = -1;
                    rightPoint.z = -1;
                    end = true;
                }
            }


            // Vector3 is a struct, so this copies the value, and later writes into currentBone
            // leave previousBone unchanged.
            previousBone = currentBone;

            boneIndex++;

        }


        //recherche des valeurs nécessaires pour la zone
        int enabledBoneIndex = YRMaxHeightBones.getBoneIndex((int)_hollow, (int)_pose);
        GameObject enabledBone = GameObject.Find("c0" + _numCol + "_joint" + enabledBoneIndex);

        // leftPoint.y never goes below the first bone's height, whichever branch set it.
        if (leftPoint.y < firstBone.transform.position.y)
        {
            leftPoint.y = firstBone.transform.position.y;
        }

        //ecriture dans le buffer
        __buffer += "setZoneInfo(" + _hollow.ToString(CultureInfo.InvariantCulture) + ", " + _pose.ToString(CultureInfo.InvariantCulture) + ", " + _height.ToString(CultureInfo.InvariantCulture) + "f, " + firstBone.transform.position.y.ToString(CultureInfo.InvariantCulture) + "f, " + leftPoint.y.ToString(CultureInfo.InvariantCulture) + "f, " + rightPoint.y.ToString(CultureInfo.InvariantCulture) + "f, " + enabledBone.transform.position.y.ToString(CultureInfo.InvariantCulture) + "f);\n";
    }

    //**************************** GETTERS AND SETTERS ******************************

    public string getBuffer()
    {
        // The buffer starts empty in the constructor and grows by one line per calcZones call. For
        // hollow 2, pose 3 and height 1.5, a line begins setZoneInfo(2, 3, 1.5f, the remaining
        // heights also carry the f suffix, and all numbers use '.' decimals from the invariant
        // culture.
        return __buffer;
    }

}
