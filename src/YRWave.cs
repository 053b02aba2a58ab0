using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class YRWave {

	protected float[] __sampledHeights;
	protected float[] __sampledHollow;
	protected float[] __sampledThickness;
	protected float[,] __sampledYPoses;
	protected float[] __flatteningStart;
	protected float[] __flatteningEnd;
	
	protected YRWaveModel __waveModel;
	
	protected float __resol;
	protected int __nbPoints;

	protected List<YRSpit> __spits;
	
	public static float LIP_FALLING_SPEED = 4;
	public static float SPEED_KM_H = 15;
	public static float SPEED_M_S = 4.166667f;//15km /3600 * 1000
	public static float FOAM_SPEED_M_S = 3.125f; //75% de la vitesse de la vague
	public static float END_TUBE_SPEED = 3;
	public static float NB_METERS_0_TO_1 = 20;//hauteur du lip
	public static float NB_METERS_1_TO_2 = 8;//hauteur du mur
	public static float NB_METERS_2_TO_3 = 2.57f;//hauteur des pieds.
    public static float POSE_3_RATIO = 2;//ratio sur la vitesse (chute)
	public static float POSE_4_RATIO = 3.1f;//ratio sur la vitesse (chute)


	public static float COEF_LISSAGE = 25; //on prend 25 valeurs autour du point -_-"
	public static float COEF_LISSAGE_Y = 9;
	public static float COEF_SPIT_SEUIL_Y = 0.65f;
	public static float COEF_SPIT_SEUIL_CREUX = 0.8f;
	public static float COEF_SPIT_SEUIL_LONGUEUR = 15f; // 15 m ?
	public static float COEF_SPIT_PUISSANCE_CREUX_MIN = 8f;
	public static float COEF_SPIT_PUISSANCE_CREUX_MAX = 80f;
	public static float COEF_SPIT_LONGUEUR_MIN = 3f;//en m
	public static float COEF_SPIT_LONGUEUR_MAX = 6f;//en m
	public static float COEF_SPIT_VITESSE_MIN = 15f;//en m
	public static float COEF_SPIT_VITESSE_MAX = 18f;//en m
	
	public YRWave(YRWaveModel _model, float _resol, float _width, float _angle)
	{
		__waveModel = _model;
		__resol = _resol;
		// One sample per resol step, both ends included: a width of 100 at resol 0.5 gives 201
		// points. Every x getter rounds to this grid and, apart from getPoseAndTime, indexes the
		// arrays without clamping, so callers must keep x within 0 to (nbPoints-1)*resol.
		__nbPoints = (int)(_width/_resol) + 1;
		
		__sampledHeights = new float[__nbPoints];
		__sampledHollow = new float[__nbPoints];
		__sampledThickness = new float[__nbPoints];
		// Pose columns run from 0 to NB_POSES+1. Column 3 is the breaking start that every other
		// column is derived from, and column NB_POSES+1 holds the end of the tube.
		__sampledYPoses = new float[__nbPoints, YRWaveData.NB_POSES + 2]; //+1 pour endBreaking, +1 pour endTube
		__flatteningStart = new float[__nbPoints];
		__flatteningEnd = new float[__nbPoints];
	}
	
	/// <summary>
	/// The key points must be in increasing x, hold at least two entries and reach past the wave
	/// width, because the while loop reads them forward without checking bounds.
	/// </summary>
	public void generate(List<YRKeyPoint> _keyPoints)
	{
		int np = 0;
		YRKeyPoint curPoint = _keyPoints[np];
		YRKeyPoint nextPoint = _keyPoints[np+1];
		
		//échantillonnage
		int n = 0;
		for (n = 0; n < __nbPoints; n++)
		{
			float xPos = n*__resol;
			while (xPos > nextPoint.x)
			{
				np++;
				curPoint = _keyPoints[np];
				if ((np+1) < _keyPoints.Count)
					nextPoint = _keyPoints[np+1];
			}
			
			float ratio = (xPos - curPoint.x)/(nextPoint.x - curPoint.x);
			__sampledHeights[n] = curPoint.height*(1-ratio) + nextPoint.height*ratio;
			__sampledHollow[n] = curPoint.hollow*(1-ratio) + nextPoint.hollow*ratio;
			__sampledThickness[n] = curPoint.lipThickness*(1-ratio) + nextPoint.lipThickness*ratio;
			
			if(__sampledHeights[n] < 0 || __sampledHeights[n] < 0)
			{
				Debug.Log("BUUUUUG : " + xPos + " / " + ratio + " / " + nextPoint.x + " / " + curPoint.x);
			}
			__sampledYPoses[n,3] = curPoint.y*(1-ratio) + nextPoint.y*ratio;
		}
		// Order matters here. The smoothing passes work only on the raw samples, the breaking
		// points are derived from the smoothed column 3, and calculateSpits reads column 5, which
		// only exists once calculateBreakingPoints has run.
		smoothData();
		smoothDataY();
		// Columns 0 to 2 are placed above column 3 and columns 4 to 7 below it. The higher the
		// pose index, the lower the y, and getPoseAndTime relies on this ordering.
		calculateBreakingPoints();
		calculateSpits();
	}
	
	public void calculateSpits()
	{
		List<YRSpit> spitList = new List<YRSpit>();
		//On calcul l'angle
		
		float yPrec = __sampledYPoses[0,3];
		float yCurr = 0f;
		float diffY = 0f;
		float[] diffYs = new float[__nbPoints]; 
		
		for(int i = 1 ; i < __nbPoints ; ++i)
		{
			yCurr = __sampledYPoses[i,3];
			diffY = yPrec-yCurr;
			diffYs[i-1] = diffY;
			yPrec = yCurr;
		}
		//On effectue le lissage
		
		float maxNbData = 9;
		// Weights are triangular, 1,2,3,4,5,4,3,2,1, and they sum to 25, which is (4+1)^2.
		// Dividing by demiTabSize2 therefore turns the sum into a weighted mean.
		int demiTabSize = Mathf.FloorToInt(maxNbData/2);
		int demiTabSize2 = (demiTabSize+1)*(demiTabSize+1);
		
		float[] diffYsLisse = new float[__nbPoints]; 
		
		//On traite le début du tableau
		for(int i = 0 ; i < demiTabSize ; i++)
		{
			diffYsLisse[i] = diffYs[i];
		}
		
		float tmpVal = 0;
		//on traite le corps du tableau
		for(int i = demiTabSize ; i < __nbPoints-demiTabSize ; ++i)
		{
			tmpVal = 0f;
			for(int j = 0 ; j < maxNbData ; ++j)
			{
				tmpVal += diffYs[i-demiTabSize+j]*(demiTabSize+1 - Mathf.Abs(j - demiTabSize));
			}
			tmpVal /= demiTabSize2;
			diffYsLisse[i] = tmpVal;
		}
		
		//On traite la fin du tableau
		
		for(int i = __nbPoints-demiTabSize ; i < __nbPoints - 1 ; i++)
			{
				diffYsLisse[i] = diffYs[i];
			}
		
		yPrec = diffYsLisse[0];
		
		
		float limitedSpitVal = COEF_SPIT_SEUIL_Y;//0.65f;
		float limitedSpitHollowVal = COEF_SPIT_SEUIL_CREUX;//0.8f;
		
		int currentSpit = 0;
		//phase de recherche des spits dans la courbe lissée.
		Dictionary<int, YRWaveZone> spitZones = new Dictionary<int, YRWaveZone>();
		YRWaveZone tmpZone = new YRWaveZone();
		spitZones.Add(currentSpit, tmpZone);
		
		tmpZone.nbVals = 1;
		tmpZone.creux = __sampledHollow[0];
		tmpZone.debutPos = 0;
		tmpZone.yDebut =  __sampledYPoses[0,3];
		
		for(int i = 1; i < __nbPoints ; ++i)
		{
			
			yCurr = diffYsLisse[i];
			diffY = yPrec-yCurr;
			
			// A sample joins the current zone only while the smoothed slope stays under the
			// threshold and the hollow stays above its threshold. Any other sample closes the zone
			// and opens a new one at that index, so every sample belongs to exactly one zone.
			if(Mathf.Abs(diffYsLisse[i]) < limitedSpitVal && __sampledHollow[i] > limitedSpitHollowVal)
			{//on a trouvé une pente intéressante, et un creux pas dingue, on rajoute le point au spit.
				tmpZone = spitZones[currentSpit];
				tmpZone.nbVals = tmpZone.nbVals + 1;
				tmpZone.creux = tmpZone.creux + __sampledHollow[i];
			}
			else
			{
		 	//On a plus de pente, on stoppe.
				
				tmpZone = spitZones[currentSpit];
				tmpZone.finPos = i-1;
				tmpZone.yFin =  __sampledYPoses[i-1,5];							
				// sens is 1 when y falls from the start of the zone to its end, and -1 otherwise.
				// It picks which end of the zone becomes the spit point.
				tmpZone.sens = (tmpZone.yDebut - tmpZone.yFin) > 0 ? 1 : -1;
				//on crée un nouveau spit
				currentSpit+=1;
				tmpZone = new YRWaveZone();
				spitZones.Add(currentSpit, tmpZone);
				tmpZone.debutPos = i;		
				tmpZone.nbVals = 1;
				tmpZone.creux = __sampledHollow[i];
				tmpZone.yDebut =  __sampledYPoses[i,3];
			}
			
			yPrec = yCurr;
		}
		tmpZone = spitZones[currentSpit];
		tmpZone.yFin =  __sampledYPoses[diffYsLisse.Length-1,5];
		tmpZone.finPos = diffYsLisse.Length-1;
		tmpZone.sens = (tmpZone.yDebut - tmpZone.yFin) > 0 ? 1 : -1;
		
		currentSpit+=1;//on dépasse la dernière valeur.
		
		
		// The threshold is in samples: 15 m at resol 0.5 means at least 30 samples.
		float limitedSpitLength = COEF_SPIT_SEUIL_LONGUEUR/__resol;
		
		for(int i = 0 ; i < currentSpit ; ++i)
		{
			tmpZone = spitZones[i];
			if(tmpZone.nbVals >= limitedSpitLength) //Si le spitlengthfait au moins 15m
			{
				float sensEnd = tmpZone.finPos;
				float yEnd = tmpZone.yFin;
				if(tmpZone.sens == -1)
				{
					sensEnd = tmpZone.debutPos;
					yEnd = tmpZone.yDebut;
				}
				// The point is moved back by 8 m against sens, so the spit begins where the
				// explosion starts rather than further into the water.
				float biaisPos = sensEnd*__resol - tmpZone.sens * 8; //On recule le point final du spit pout éviter qu'il soit trop loin dans l'eau, qui est une position correspondant au début de l'explosion
				// creux is a sum over the samples of the zone, not a mean. A sum of 44 gives
				// (44-8)/72 = 0.5, and the clamp keeps every spit at a power of at least 0.1.
				float spitPower = (tmpZone.creux - COEF_SPIT_PUISSANCE_CREUX_MIN)/(COEF_SPIT_PUISSANCE_CREUX_MAX - COEF_SPIT_PUISSANCE_CREUX_MIN);
				spitPower = Mathf.Clamp(spitPower,0.1f,1f);
				YRSpit newSpit = new YRSpit(biaisPos,yEnd,spitPower,tmpZone.sens);
				spitList.Add(newSpit);
			}
		}
		
		//On termine par un tri
		spitList.Sort(new YRSpitComparer()); //on tri par ordre de x croissant
	
		__spits = spitList;
		spitZones.Clear();
		
	}
	
	public void calculateSpitsOLD()
	{
		List<YRSpit> spitList = new List<YRSpit>();
		//On calcul l'angle
		
		float yPrec = __sampledYPoses[0,3];
		float yCurr = 0f;
		float diffY = 0f;
		float[] diffYs = new float[__nbPoints]; 
		
		for(int i = 1 ; i < __nbPoints ; ++i)
		{
			yCurr = __sampledYPoses[i,3];
			diffY = yPrec-yCurr;
			diffYs[i-1] = diffY;
			yPrec = yCurr;
		}
		//On effectue le lissage
		
		float maxNbData = 9;
		int demiTabSize = Mathf.FloorToInt(maxNbData/2);
		int demiTabSize2 = (demiTabSize+1)*(demiTabSize+1);
		
		float[] diffYsLisse = new float[__nbPoints]; 
		
		//On traite le début du tableau
		for(int i = 0 ; i < demiTabSize ; i++)
		{
			diffYsLisse[i] = diffYs[i];
		}
		
		float tmpVal = 0;
		//on traite le corps du tableau
		for(int i = demiTabSize ; i < __nbPoints-demiTabSize ; ++i)
		{
			tmpVal = 0f;
			for(int j = 0 ; j < maxNbData ; ++j)
			{
				tmpVal += diffYs[i-demiTabSize+j]*(demiTabSize+1 - Mathf.Abs(j - demiTabSize));
			}
			tmpVal /= demiTabSize2;
			diffYsLisse[i] = tmpVal;
		}
		
		//On traite la fin du tableau
		
		for(int i = __nbPoints-demiTabSize ; i < __nbPoints - 1 ; i++)
			{
				diffYsLisse[i] = diffYs[i];
			}
		
		yPrec = diffYsLisse[0];
		//On veut deux autres "courbes" :
		//la puissance du spit, qui est la valeur des creux sur lesquels il se trouve.
		//la longueur du spit, qui correspond a la limite où la pente est censée être satisfaisante
		
		float limitedSpitVal = COEF_SPIT_SEUIL_Y;//0.65f;
		float limitedSpitHollowVal = COEF_SPIT_SEUIL_CREUX;//0.8f;
		
		int currentSpit = 0;
		//phase de recherche des spits dans la courbe lissée.
		ArrayList spitZoneList = new ArrayList();
		spitZoneList.Insert(currentSpit,new Hashtable());
		
		Hashtable tmpSpitList = spitZoneList[currentSpit] as Hashtable;
		tmpSpitList["nbVals"] = 1;
		tmpSpitList["creux"] = __sampledHollow[0];
		tmpSpitList["debutPos"] = 0;
		tmpSpitList["yDebut"] =  __sampledYPoses[0,3];
		
		for(int i = 1; i < __nbPoints ; ++i)
		{
			
			yCurr = diffYsLisse[i];
			diffY = yPrec-yCurr;
			
			if(Mathf.Abs(diffYsLisse[i]) < limitedSpitVal && __sampledHollow[i] > limitedSpitHollowVal)
			{//on a trouvé une pente intéressante, et un creux pas dingue, on rajoute le point au spit.
				tmpSpitList = spitZoneList[currentSpit] as Hashtable;
				tmpSpitList["nbVals"] = (int)tmpSpitList["nbVals"] + 1;
				tmpSpitList["creux"] = (float)tmpSpitList["creux"] + __sampledHollow[i];
			}
			else
			{
		 	//On a plus de pente, on stoppe.
				
				tmpSpitList = spitZoneList[currentSpit] as Hashtable;
				tmpSpitList["finPos"] = i-1;
				tmpSpitList["yFin"] =  __sampledYPoses[i-1,5];							
				tmpSpitList["sens"] = ((float)tmpSpitList["yDebut"] - (float)tmpSpitList["yFin"]) > 0 ? 1 : -1;
				//on crée un nouveau spit
				currentSpit+=1;
				spitZoneList.Insert(currentSpit,new Hashtable());
				tmpSpitList = spitZoneList[currentSpit] as Hashtable;
				tmpSpitList["debutPos"] = i;		
				tmpSpitList["nbVals"] = 1;
				tmpSpitList["creux"] = __sampledHollow[i];
				tmpSpitList["yDebut"] =  __sampledYPoses[i,3];
			}
			
			yPrec = yCurr;
		}
		tmpSpitList = spitZoneList[currentSpit] as Hashtable;
		tmpSpitList["yFin"] =  __sampledYPoses[diffYsLisse.Length-1,5];
		tmpSpitList["finPos"] = diffYsLisse.Length-1;
		tmpSpitList["sens"] = ((float)tmpSpitList["yDebut"] - (float)tmpSpitList["yFin"]) > 0 ? 1 : -1;
		
		currentSpit+=1;//on dépasse la dernière valeur.
		
		
		float limitedSpitLength = COEF_SPIT_SEUIL_LONGUEUR/__resol;
		
		for(int i = 0 ; i < currentSpit ; ++i)
		{
			tmpSpitList = spitZoneList[i] as Hashtable;
			if((int)tmpSpitList["nbVals"] >= limitedSpitLength) //Si le spitlengthfait au moins 15m
			{
				float sensEnd = (int)tmpSpitList["finPos"];
				float yEnd = (float)tmpSpitList["yFin"];
				if((int)tmpSpitList["sens"] == -1)
				{
					sensEnd = (int)tmpSpitList["debutPos"];
					yEnd = (float)tmpSpitList["yDebut"];
				}
				float biaisPos = sensEnd*__resol - (int)tmpSpitList["sens"] * 8; //On recule le point final du spit pout éviter qu'il soit trop loin dans l'eau, qui est une position correspondant au début de l'explosion
				float spitPower = ((float)tmpSpitList["creux"] - COEF_SPIT_PUISSANCE_CREUX_MIN)/(COEF_SPIT_PUISSANCE_CREUX_MAX - COEF_SPIT_PUISSANCE_CREUX_MIN);
				spitPower = Mathf.Clamp(spitPower,0.1f,1f);
				YRSpit newSpit = new YRSpit(biaisPos,yEnd,spitPower,(int)tmpSpitList["sens"]);
				spitList.Add(newSpit);
			}
		}
		
		//On termine par un tri
		spitList.Sort(new YRSpitComparer()); //on tri par ordre de x croissant
		
	
		__spits = spitList;
		
	}
	
	
	public void calculateBreakingPoints()
	{
		int n = 0;
		for (n = 0; n < __nbPoints; n++)
		{
			// Hollow is scaled by 5, so a hollow of 5 gives 1. For example, height 2 and hollow
			// 2.5 give relHollow 0.5, lip 2*0.5/4*4.1667 ≈ 1.04, foam 2*0.5*3.125 ≈ 3.13 and end
			// of tube 0.5^0.75*3 ≈ 1.78.
			float relHollow = __sampledHollow[n]/5;
			
			float lipTotalTime = __sampledHeights[n] * relHollow / LIP_FALLING_SPEED * SPEED_M_S;
			float foamTotalTime = __sampledHeights[n] * (1-relHollow) * FOAM_SPEED_M_S;
			float endTubeTotalTime = Mathf.Pow(relHollow, 0.75f) * END_TUBE_SPEED;

            float end2 = 3.0f;
            float end3 = 20.0f;

            __sampledYPoses[n,2] = __sampledYPoses[n, 3] + NB_METERS_2_TO_3;
            __sampledYPoses[n, 0] = __sampledYPoses[n, 3] + NB_METERS_0_TO_1;
            __sampledYPoses[n, 1] = __sampledYPoses[n, 3] + NB_METERS_1_TO_2;
            __sampledYPoses[n, 4] = __sampledYPoses[n, 3] - lipTotalTime / POSE_4_RATIO;
            __sampledYPoses[n, 5] = __sampledYPoses[n, 3] - lipTotalTime;
            __sampledYPoses[n, 6] = __sampledYPoses[n, 3] - lipTotalTime - foamTotalTime;
			__sampledYPoses[n,7] = __sampledYPoses[n,3] - lipTotalTime - endTubeTotalTime;
			
			// Flattening starts 3 m below pose 5 and lasts 20 m. getFlatteningCoef and
			// getExploCoef both depend on this range.
			__flatteningStart[n] = __sampledYPoses[n,5] - end2;
			__flatteningEnd[n] = __flatteningStart[n] - end3;
        
        }
	}
	
	
	/// <summary>
	/// This is a 25-sample box average. The 12 samples at each end are left raw. The results are
	/// written back only after every window has been summed, so each average is built from
	/// unsmoothed values.
	/// </summary>
	public void smoothData()
	{
		float maxNbData = COEF_LISSAGE; //on prend 25 valeurs autour du point -_-"
		int demiTabSize = (int)(maxNbData/2); 
		
		int beginIndex = demiTabSize;
		int endIndex = __nbPoints-demiTabSize;
		
		float[] _heightSmoothed = new float[__nbPoints];
		float[] _hollowSmoothed = new float[__nbPoints];
		float[] _thicknessSmoothed = new float[__nbPoints];
		
		for( int n = beginIndex ; n < endIndex ; n++) //la moitié du tab pour démarrer.
		{
			float _tmpHeight = 0;
			float _tmpHollow = 0;
			float _tmpThickness = 0;
			for(int i = -demiTabSize; i <= demiTabSize ;++i)
			{
				_tmpHeight += __sampledHeights[(n-i)];
				_tmpHollow += __sampledHollow[(n-i)];
				_tmpThickness += __sampledThickness[(n-i)];
			}
			
			_heightSmoothed[n] = _tmpHeight/maxNbData;
			_hollowSmoothed[n] = _tmpHollow/maxNbData;
			_thicknessSmoothed[n] = _tmpThickness/maxNbData;
		}
		
		
		for( int n = beginIndex ; n < endIndex ; n++) //la moitié du tab pour démarrer.
		{
			__sampledHeights[n] = _heightSmoothed[n];
			__sampledHollow[n] = _hollowSmoothed[n];
			__sampledThickness[n] = _thicknessSmoothed[n];
		}
	}
	
	/// <summary>
	/// A triangular 9-sample average of column 3 only, with weights 1 to 5 to 1 summing to 25. The
	/// four samples at each end stay raw.
	/// </summary>
	public void smoothDataY()
	{
		float maxNbData = COEF_LISSAGE_Y; //on prend XXX valeurs autour du point -_-"
		int demiTabSize = (int)(maxNbData/2); 
		
		int beginIndex = demiTabSize;
		int endIndex = __nbPoints-demiTabSize;
		
		float _currentSummit = 0f;
		
		float[] _posYSmoothed = new float[__nbPoints];
		
		for( int n = beginIndex ; n < endIndex ; n++) //la moitié du tab pour démarrer.
		{
			
			float _tmpPosY = 0;
			float _tmpCoeff = 0;
			
			for(int i = -demiTabSize; i <= demiTabSize ;++i)
			{
				_currentSummit = demiTabSize +1 - Mathf.Abs(i);
				_tmpCoeff += _currentSummit;
				_tmpPosY += __sampledYPoses[n-i,3] * (_currentSummit)  ;
			}
			_posYSmoothed[n] = _tmpPosY/_tmpCoeff;
		}		
		
		
		for( int n = beginIndex ; n < endIndex ; n++) //la moitié du tab pour démarrer.
		{
			__sampledYPoses[n,3] = _posYSmoothed[n];

		}
	
	}
	
	public float getHeight(float _x)
	{
		int _xInt = (int)(_x/__resol + 0.5f);
		
		return __sampledHeights[_xInt];
	}
	
	public float getHollow(float _x)
	{
		int _xInt = (int)(_x/__resol + 0.5f);
		
		return __sampledHollow[_xInt];
	}
	
	public float getThickness(float _x)
	{
		int _xInt = (int)(_x/__resol + 0.5f);
		
		return __sampledThickness[_xInt];
	}
	
	public float getResol()
	{
		return __resol;
	}

    public float getYMax()
    {
        return __waveModel.getYMax();
    }

    public float getXForYMax()
    {
        return __waveModel.getXForYMax();
    }
	
	public float getYPose(float _x, int _state)
	{
		int _xInt = (int)(_x/__resol + 0.5f);
		
		// Column indices of NB_POSES and above, which hold the end markers, are not returned here
		// and give 0.
		if(_state < YRWaveData.NB_POSES)
		{
			return __sampledYPoses[_xInt,_state];	
		}
		
		return 0;
    }

    /// <summary>
    /// Returns a fractional pose index. Above pose 1, the position is mapped into the range 0.6 to
    /// 1.0. Between poses k and k+1, the result is k plus the fraction of the way down from k. A y
    /// at or below column NB_POSES returns NB_POSES, and anything else returns 0.
    /// </summary>
    public float getPoseAndTime(float _x, float _y)
    {
        float timeVal = 0f;
        int xInt = (int)(_x / __resol + 0.5f);
        // This is the only getter that clamps x to the grid.
        xInt = Mathf.Clamp(xInt, 0, __sampledYPoses.GetLength(0) - 1);
        if (__sampledYPoses[xInt, 1] < _y)
        {	//on cherche juste avant que la vague arrive, donc entre les poses 0 et 1
            timeVal = (__sampledYPoses[xInt, 0] - _y) / (__sampledYPoses[xInt, 0] - __sampledYPoses[xInt, 1]);
            timeVal = 0.6f + 0.4f * timeVal;
            return timeVal;
        }
        else if (__sampledYPoses[xInt, 1] >= _y && __sampledYPoses[xInt, 2] < _y)
        {// la vraie pose est entre la pose 1 et la pose 2
            timeVal = 1f + (__sampledYPoses[xInt, 1] - _y) / (__sampledYPoses[xInt, 1] - __sampledYPoses[xInt, 2]);
            return timeVal;
        }
        else if (__sampledYPoses[xInt, 2] >= _y && __sampledYPoses[xInt, 3] < _y)
        {// la vraie pose est entre la pose 2 et la pose 3
            timeVal = 2f + (__sampledYPoses[xInt, 2] - _y) / (__sampledYPoses[xInt, 2] - __sampledYPoses[xInt, 3]);
            return timeVal;
        }
        else if (__sampledYPoses[xInt, 3] >= _y && __sampledYPoses[xInt, 4] < _y)
        {// la vraie pose est entre la pose 3 et la pose 4
            timeVal = 3f + (__sampledYPoses[xInt, 3] - _y) / (__sampledYPoses[xInt, 3] - __sampledYPoses[xInt, 4]);
            return timeVal;
        }
        else if (__sampledYPoses[xInt, 4] >= _y && __sampledYPoses[xInt, 5] < _y)
        {// la vraie pose est entre la pose 4 et la pose 5
            timeVal = 4f + (__sampledYPoses[xInt, 4] - _y) / (__sampledYPoses[xInt, 4] - __sampledYPoses[xInt, 5]);
            return timeVal;
        }
        else if (__sampledYPoses[xInt, 5] >= _y && __sampledYPoses[xInt, 6] < _y)
        {// la vraie pose est entre la pose 5 et la pose 6
            timeVal = 5f + (__sampledYPoses[xInt, 5] - _y) / (__sampledYPoses[xInt, 5] - __sampledYPoses[xInt, 6]);
            return timeVal;
        }
        else if (__sampledYPoses[xInt, YRWaveData.NB_POSES] >= _y)
        {//En dehors : à droite
            return YRWaveData.NB_POSES;
        }
        else
        {
            return 0f;
        }
    }
	
	public float getRealEndBreaking(float _x)
	{
		int _xInt = (int)(_x/__resol + 0.5f);
		
		return __sampledYPoses[_xInt, YRWaveData.NB_POSES - 1];
	}
	public float getRealEndTube(float _x)
	{
		int _xInt = (int)(_x/__resol + 0.5f);
		
		return __sampledYPoses[_xInt, YRWaveData.NB_POSES + 1];
	}
	
	public float getEndBreaking(float _x)
	{
        // The half-step shift turns the rounding below into a floor for non-negative x. At resol
        // 0.5, x = 1.3 gives index 2 here, where plain rounding would give index 3.
        _x -= __resol * 0.5f;
		int _xInt = (int)(_x/__resol + 0.5f);
		
		return __sampledYPoses[_xInt, YRWaveData.NB_POSES - 1];
	}

    public float getEndTube(float _x)
	{
        _x -= __resol * 0.5f;
		int _xInt = (int)(_x/__resol + 0.5f);
		
		return __sampledYPoses[_xInt, YRWaveData.NB_POSES + 1];
	}
	
	public float getBreakingBegining(float _x)
	{
        _x -= __resol * 0.5f;
		int _xInt = (int)(_x/__resol + 0.5f);
		
		return __sampledYPoses[_xInt, 3];
	}
	
	public float getTubeBegining(float _x)
	{
        _x -= __resol * 0.5f;
		int _xInt = (int)(_x/__resol + 0.5f);
		
		return __sampledYPoses[_xInt, 4];
	}
	
	
	/// <summary>
	/// Gives 0 at the end of breaking and 1 at the end of the tube. The result is not clamped, so
	/// it goes past 1 below the end of the tube.
	/// </summary>
	public float getTubeEndCoef(float _x, float _y)
	{
        _x -= __resol * 0.5f;
		int _xInt = (int)(_x/__resol + 0.5f);
		
		if (_y <=  __sampledYPoses[_xInt, YRWaveData.NB_POSES])
		{
			return (__sampledYPoses[_xInt, YRWaveData.NB_POSES] - _y) / (__sampledYPoses[_xInt, YRWaveData.NB_POSES] - __sampledYPoses[_xInt, YRWaveData.NB_POSES + 1]);
		}
		else
		{
			return 0f;	
		}
	}

	public float getFlatteningCoef(float _x, float _y)
	{
		int _xInt = (int)(_x/__resol + 0.5f);
		// Gives 0 at the start of flattening and 1 at its end, clamped, eased, and then scaled, so
		// the result never goes above 0.6.
		float coeff = (__flatteningStart[_xInt] - _y) / (__flatteningStart[_xInt] - __flatteningEnd[_xInt]);
		coeff = Mathf.Clamp01(coeff);
		coeff = easeInOutQuad(coeff, 0, 1, 1);
        coeff = coeff * 0.6f;

		return coeff;
	}
	
	
	
public float getExploCoef(float _x, float _y)
	{
		int _xInt = (int)(_x/__resol + 0.5f);
		
		//on a un interval de hauteur allant de 5 à 7. La hauteur d'explosion commence à 70% de cet écart machin. Avec un easing qui monte plus ou moins
		float explo = 2 * (__sampledYPoses[_xInt, 5] - _y) / (__sampledYPoses[_xInt, 5] - __flatteningStart[_xInt]);
		
		if(explo < 0)
			{
				explo = 0;	
			}
		if( explo > 1)
		{
			float coeff = 2 * (__flatteningStart[_xInt] - _y) / (__flatteningStart[_xInt] - __flatteningEnd[_xInt]);
			coeff = 1 - coeff;
			coeff = Mathf.Clamp(coeff, 0, 1);
			explo = coeff;
			explo = Mathf.Pow(explo, 0.33333334f);
		}
	
		return explo;
	}
	
	/// <summary>
	/// A quadratic ease in and out, with t running from 0 to d and the output running from b to
	/// b+c. With b=0, c=1 and d=1, t=0.5 gives 0.5.
	/// </summary>
	public float easeInOutQuad(float t, float b, float c, float d) {
		if ((t /= d / 2) < 1) return c / 2 * t * t + b;
		return -c / 2 * ((--t) * (t - 2) - 1) + b;
	}
	
	
	/// <summary>
	/// __spits is set only by the spit calculations, so this must not be called before generate.
	/// </summary>
	public int GetNbSpits()
	{
		return __spits.Count;
	}
	
	public YRSpit getSpit(int _index)
	{
		return __spits[_index];
	}
}
