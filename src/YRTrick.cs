/*
 * Holds one trick's definition and its state during a run: base points, duration, animation names
 * and a string-keyed Hashtable of timing parameters. start() resets elapsed time, works out a risk
 * value from the rider's hollow and height, and fixes the target rotation by travel direction.
 * update() then advances time each frame until finishTrick stops it. CalculateTiming rates five
 * rider factors against min, optimum and max parameters, averages them by weight and records the
 * weakest one. For scoring, SetTimingValues takes a snapshot that ProcessScore hands to a
 * YRTrickScore; the final-score getters read that object, so they need ProcessScore first.
 */
using System;
using System.Collections; 
using UnityEngine;

public class YRTrick
{
    protected string __screenName;
    protected string __animName;
    /// <summary>
    /// Set only through setTiming; getNbPts multiplies by it. CalculateTiming returns a value but
    /// does not store it here.
    /// </summary>
    protected float __timing;
    /// <summary>
    /// Written by CalculateTiming: the factor whose rating was lowest.
    /// </summary>
    protected YRTimingFactorType __limitingTimingType;
    
    protected string __report;
    /// <summary>
    /// Seeded by the constructor and overwritten by the length passed to start().
    /// </summary>
    protected float __length;
    protected float __tDeb;
    protected float __tFin;
    /// <summary>
    /// Time elapsed since start(). finishTrick leaves it as is, so isFinished stays true until the
    /// next start.
    /// </summary>
    protected float __dt;
    protected bool __isStarted;
    protected float __nbPts;
    /// <summary>
    /// Sign of the limiting factor's difference from its optimum, recorded with the type.
    /// </summary>
    protected float __limitingTimingSign;
    /// <summary>
    /// Largest height passed to update while the trick is started.
    /// </summary>
    protected float __height; 
    protected bool __isAirTrick;
    protected bool __isTrickWithLandingAnim;
    protected bool __isMidLandingTrick;
    /// <summary>
    /// Average of the hollow and height components from start(); getRisk maps it onto the COEF_RISK
    /// range.
    /// </summary>
    protected float __risk;
    protected float __rotYDeb;
    protected float __rotYEnd;
    /// <summary>
    /// End rotation relative to the riding direction; start() turns it into the absolute __rotYEnd.
    /// </summary>
    protected float __rotYEndRelative;    
    /// <summary>
    /// Stored as a fraction: a skill of 75 is kept as 0.75.
    /// </summary>
    protected float __skill;
    /// <summary>
    /// Read only through getFloatParam, so every key used by the timing and loss methods must be
    /// present.
    /// </summary>
    protected Hashtable __timingParams;
    protected bool __finishTubeBonus;  
    protected bool __willFall; 
    protected bool __willFallByTime; 
    protected bool __finishing; 
    /// <summary>
    /// projectionZ scales the height rating when the rider is above the full wave height.
    /// </summary>
    public float projectionX;
    public float projectionY;
    public float projectionZ;
    protected float __sprayStart;
    protected float __sprayEnd;
    protected float __sprayPower;

    /// <summary>
    /// Set by the constructor: true when the alternate time coefficient is non-zero.
    /// </summary>
    protected bool __hasAltTrick = false;
    protected string __altAnimName;
    /// <summary>
    /// Scales both execution-time bounds for the alternate trick.
    /// </summary>
    protected float __altTimeCoef;
    /// <summary>
    /// Multiplies the points while the alternate trick is being performed.
    /// </summary>
    protected float __altPtsCoef;

    protected bool __isDoingAltTrick = false;

    public bool isCombo;

    /// <summary>
    /// Start snapshot filled by SetTimingValues and passed to YRTrickScore by ProcessScore; all
    /// five stay 0 if SetTimingValues is never called.
    /// </summary>
    private float riderStartAngle;
    private float riderStartSpeed;
    private float riderStartHeight;

    private float waveStartBreaking;
    private float waveStartHollow;

    // TRICK CONFIG:
    public YRTrickName __idTrick { get; protected set; }
    /// <summary>
    /// Passed unchanged to each YRTrickScore built by ProcessScore.
    /// </summary>
    public YRTrickScoreConfig __scoreConfig { get; protected set; }
    /// <summary>
    /// Null until ProcessScore runs or a caller sets it; every getter that reads it throws before
    /// then.
    /// </summary>
    public YRTrickScore __score { get; set; }

    public static int WAVE_TRICK = 2;
    public static int AIR_TRICK = 1;
    public static int AIR_TRICK_WITH_LANDING = 3;
    public static int AIR_TRICK_MIDDLE_LANDING = 4;

    /// <summary>
    /// With a risk of 0 getRisk returns 1, and with a risk of 1 it returns 2.
    /// </summary>
    public static float COEF_RISK_MIN = 1;
    public static float COEF_RISK_MAX = 2;
    /// <summary>
    /// Width of the window before the end in which update flags the trick as finishing: with a
    /// length of 1 it opens at 0.875.
    /// </summary>
    public static float T_INTERPO = 0.125f; 

    public YRTrick(YRTrickName _idTrick, string _screenName, YRTrickScoreConfig __scoreConfig, string _animName, float _length, float _nbPts, bool _isAirTrick, bool _isTrickWithLandingAnim, bool _isMidLandingTrick, float _skill, bool _finishTube, float _rotYEnd, Hashtable _timingParams, float _projectionX, float _projectionY, float _projectionZ, float _sprayStart, float _sprayEnd, float _sprayPower, string _altAnimName, float _altTimeCoef, float _altPtsCoef)
    {
        __timingParams = _timingParams;
        __idTrick=_idTrick;
        __animName = _animName;
        __screenName = _screenName;
        __length=_length;
        __nbPts=_nbPts;
        __finishTubeBonus = _finishTube;
        // Same percent-to-fraction scaling as setSkill.
        __skill = _skill * 0.01f;
        __isStarted=false;
        __isAirTrick = _isAirTrick;   
        __isMidLandingTrick = _isMidLandingTrick; 
        __isTrickWithLandingAnim = _isTrickWithLandingAnim;
        __rotYEndRelative = _rotYEnd;
        projectionX = _projectionX;
        projectionY = _projectionY;
        projectionZ = _projectionZ;
        __sprayStart = _sprayStart;
        __sprayEnd = _sprayEnd;
        __sprayPower = _sprayPower;

        // A coefficient of 0 disables the alternate trick, and getMinExecTimeAltTrick then returns
        // -1.
        if(_altTimeCoef != 0)
        {
            __hasAltTrick = true;
        }
        else
        {
            __hasAltTrick = false;
        }

        __altAnimName = _altAnimName;
        __altTimeCoef = _altTimeCoef;
        __altPtsCoef = _altPtsCoef;

        this.__scoreConfig = __scoreConfig;
    }

    /// <summary>
    /// Does nothing unless started. Once elapsed time reaches the length it calls finishTrick,
    /// which clears the started flag, so later calls stop. Before that, the last T_INTERPO seconds
    /// set the finishing flag.
    /// </summary>
    public void update(float _dt,float _height)
    {
        if(__isStarted)
        {       
            __dt+=_dt;
            if(_height > __height)
            {
                __height = _height;
            }
            if(__dt >= __length)
            {
                finishTrick();
            }
            else if(__dt >= __length - T_INTERPO)
            {
                __finishing = true;
            }
        }
    }

    /// <summary>
    /// Resets elapsed time and replaces the stored length, so the length passed here is the one
    /// update uses.
    /// </summary>
    public void start(YRRiderCtrl _riderCtrl, float _length)
    {
        __dt=0;
        __length=_length;
        __isStarted=true;
        
        // Hollow normalised by the top hollow index and scaled by the rider's wave time.
        float hollowRisk = (_riderCtrl.getHollow()/(YRWaveData.NB_HOLLOW-1))*_riderCtrl.getWaveTime();
        // Capped at 1, so a height of 4 or more counts fully; a height of 2 gives 0.5.
        float heightRisk = _riderCtrl.getHeight()*0.25f;
        if (heightRisk>1.0f)
        {
            heightRisk = 1.0f;
        }

        // Plain average of the two components.
        __risk = (hollowRisk + heightRisk)*0.5f;

        // Five or more units of state time on the wave in the foam area removes the risk bonus.
        if (_riderCtrl.GetState()==YRRiderState.ON_WAVE && _riderCtrl.getStateAndTime()>=5 && _riderCtrl.currentArea == YRWaveArea.FOAM_AREA)
        {
            __risk = 0;
        }        

        // The start angle is taken from the rider's y field.
        __rotYDeb = _riderCtrl.y;
        // The absolute end depends on direction. A relative end of 30 gives 240 when going left
        // and 120 otherwise.
        if (_riderCtrl.isGoingLeft)
        {
            __rotYEnd = 270 - __rotYEndRelative;
        }
        else
        {
            __rotYEnd = 90 + __rotYEndRelative;
        }

        YRSummerSound.Instance.Rider_LaunchTrick(isAirTrick());
    }

    /// <summary>
    /// Clears both flags but keeps elapsed time, so isFinished still reports true.
    /// </summary>
    public void finishTrick()
    {
        __isStarted=false;         
        __finishing=false;          
    }

    public bool isFinishing()
    {
        return __finishing;
    }

    /// <summary>
    /// Based on elapsed time, not on the started flag.
    /// </summary>
    public bool isFinished()
    {
        return __dt>=__length; 

    }

    public bool getIsDoingAltTrick()
    {
        return __isDoingAltTrick;
    }

    /// <summary>
    /// Points come from base points times timing times risk multiplier. For example, 100 points
    /// with timing 0.8 and risk 0.5 give 100 × 0.8 × 1.5 = 120, and an alternate coefficient of 0.5
    /// halves that to 60.
    /// </summary>
    public float getNbPts()
    {
        float coef = 1.0f;
        if(__isDoingAltTrick)
        {
            coef = __altPtsCoef;
        }

        return (__nbPts * __timing * getRisk()) * coef;
    }

    public string getScreenName()
    {
        return __screenName;
    }    

    public string getAnimName()
    {
        return __animName;
    }

    public string getAnimNameAlt()
    {
        return __altAnimName;
    }

    /// <summary>
    /// Reads the YRTrickScore result, so ProcessScore must have run first.
    /// </summary>
    public float GetSpeedLoss()
    {
        float ret = 0.0f;

        ret = __score.speedLossFactor;
        
        return ret;
    }

    /// <summary>
    /// Also reads the YRTrickScore result, with the same ProcessScore precondition.
    /// </summary>
    public float GetBalanceLoss()
    {
        float ret = 0.0f;

        ret = __score.balanceLossFactor;

        return ret;
    }

    /// <summary>
    /// Interpolates between the speed_loss_0 and speed_loss_100 parameters by the equal-weight
    /// average of timing and skill. With 0.2 and 0.6, timing 0.8 and skill 0.4, the average is 0.6,
    /// giving 0.2 + 0.4 × 0.6 = 0.44.
    /// </summary>
    public float getSpeedLoss(float _timing)
    {
        float speedLoss0 = getFloatParam("speed_loss_0");
        float speedLoss100 = getFloatParam("speed_loss_100");

        float coefTiming = 1.0f;

        float coefSkill = 1.0f;

        float avg = (_timing*coefTiming + __skill*coefSkill)/(coefTiming+coefSkill);

        return speedLoss0 + (speedLoss100-speedLoss0) * avg;
    }
    
    /// <summary>
    /// Same interpolation as getSpeedLoss, using the balance_loss parameters.
    /// </summary>
    public float getBalanceLoss(float _timing)
    {
        float balanceLoss0 = getFloatParam("balance_loss_0");
        float balanceLoss100 = getFloatParam("balance_loss_100");

        float coefTiming = 1.0f;

        float coefSkill = 1.0f;

        float avg = (_timing*coefTiming + __skill*coefSkill)/(coefTiming+coefSkill);

        return balanceLoss0 + (balanceLoss100-balanceLoss0) * avg;
    }

    /// <summary>
    /// The timing argument is not used; the value comes from the YRTrickScore result.
    /// </summary>
    public float GetRecoveryFactor(float _timing)
    {
        float ret = 0.0f;

        ret = __score.recoverFactor;

        return ret;
    }
    
    public float getLength()
    {
        return __length;
    }

    public YRTrickName GetIdTrick()
    {
        return __idTrick;
    }
    
    public float getTiming()
    {
        return __timing;
    }

    /// <summary>
    /// Timing as a percentage: 0.8 becomes 80.
    /// </summary>
    public float getTiming100()
    {
        return __timing * 100;
    }

    public YRTimingFactorType GetTimingLimitingFactorType()
    {
        return __limitingTimingType;
    }

    public float GetTimingLimitingFactorSign()
    {
        return __limitingTimingSign;
    }

    
    public float getHeight()
    {
        return __height;
    }

    /// <summary>
    /// Linear map from __risk onto the multiplier range, for example 0.5 gives 1.5.
    /// </summary>
    public float getRisk()
    {
        return COEF_RISK_MIN + __risk*(COEF_RISK_MAX - COEF_RISK_MIN);
    }
    
    public bool getIsStarted()
    {
        return __isStarted;
    }

    public void setIsStarted(bool _isStarted)
    {
        __isStarted = _isStarted;
    }

    public void setTiming(float _timing)
    {
        __timing = _timing;
    }
    
    /// <summary>
    /// A missing key is logged by name, and the unboxing that follows then throws
    /// NullReferenceException. A value stored as anything other than a boxed float, such as an int
    /// or double, throws InvalidCastException.
    /// </summary>
    public float getFloatParam(string _name)
    {
        if(__timingParams[_name] == null)
        {
            Debug.Log(_name);
        }
        return (float)__timingParams[_name];
    }
    
    public float getSkill()
    {
        return __skill;
    }   
    
    /// <summary>
    /// A simpler rating that uses only hollow and pose; the height term is fixed at 0.8 of its
    /// weight. It neither records a limiting factor nor stores its result.
    /// </summary>
    public float calculateTimingForColomn(float _hollow, float _pose, float _tubeDeepness)
    {
        // Hollow is scaled by 5 before the range check. An input of 0.6 becomes 3.0, and with
        // hollow_opti 4 the divider is 3, so the rating is 1 - 1/3 ≈ 0.67.
        _hollow *= 5;

        float t_hollow;
        float t_pose;
        if(_hollow >= getFloatParam("hollow_min") && _hollow <= getFloatParam("hollow_max"))
        {
            float divider = (_hollow < 2.5f) ? 2.5f : _hollow;
            t_hollow = 1 - Mathf.Abs(getFloatParam("hollow_opti") - _hollow)/divider;
        }
        else
        {
            t_hollow = 0;
        }   
            
        if(_pose >= getFloatParam("pose_min") && _pose <= getFloatParam("pose_max"))
        {
            // Below half the pose count the divider is the distance to the top, and otherwise the
            // pose itself.
            float divider = (_pose < YRWaveData.NB_POSES/2) ? YRWaveData.NB_POSES-_pose : _pose;
            t_pose = 1 - Mathf.Abs(getFloatParam("pose_opti") - _pose)/divider;
        }
        else
        {
            t_pose = 0;
        }

        float hollowWeight = getFloatParam("hollow_weight");
        float poseWeight = getFloatParam("pose_weight");
        float heightWeight = getFloatParam("height_weight");

        float ret = t_hollow * hollowWeight + t_pose * poseWeight + 0.8f * heightWeight;

        ret /= hollowWeight + poseWeight + heightWeight;
        // Tube depth cuts the result linearly: 0.75 halves it, 1.5 zeroes it, and deeper values
        // make it negative.
        ret *= (1 - _tubeDeepness/1.5f);
        
        return ret;
    }

    /// <summary>
    /// Each factor inside its min..max range is rated 1 - |difference from optimum| / divider, and
    /// 0 outside the range. The result is the weighted average, reduced by tube depth. The lowest
    /// rating and its sign are stored as the limiting factor; the timing itself is only returned,
    /// so callers must pass it to setTiming.
    /// </summary>
    public float CalculateTiming(YRRiderCtrl _rider)
    {
        // hollow
        float t_hollow;
        // speed
        float t_speed;
        // angle
        float t_angle;
        // pose
        float t_pose;   
		// height    
		float t_height;     

        float hollow = _rider.getHollow();
        // Speed and height are taken as ratios to the rider's maximum speed and wave height, so
        // their parameters are on that scale.
        float speed = _rider.getSpeed()/_rider.getMaxSpeed();
        float angle = _rider.getRotationY();
        float pose = _rider.getStateAndTime();
        float height = _rider.y/ _rider.getHeight();

        //--- Get the lowest t : ---\\

        YRTimingFactorType limitingTimingType = YRTimingFactorType.NONE;
        float limitingTimingSign = 0;
        float limitingTimingValue = -1;

        float hollowSign = 0;
        float speedSign = 0;
        float angleSign = 0;
        float poseSign = 0;
		float heightSign = 0;

        if(hollow >= getFloatParam("hollow_min") && hollow <= getFloatParam("hollow_max"))
        {
            float divider = (hollow < 2.5f) ? 2.5f : hollow;
            float diffHollow = getFloatParam("hollow_opti") - hollow;
            t_hollow = 1 - Mathf.Abs(diffHollow)/divider;
            hollowSign = Mathf.Sign(diffHollow);
        }   
        else
        {
            t_hollow = 0;
            if(AppParams.Instance.logTricks) Debug.Log("Hollow 0");
        }

        // Hollow is always the starting candidate. Later factors replace it only when strictly
        // lower, so on a tie the earlier factor is kept.
        limitingTimingType = YRTimingFactorType.HOLLOW;
        limitingTimingSign = hollowSign;
        limitingTimingValue = t_hollow;



        if(speed >= getFloatParam("speed_min") && speed <= getFloatParam("speed_max"))
        {
            // The divider is the distance to the nearer end of 0..1. For speed 0.3 with optimum
            // 0.5 the divider is 0.7, so the rating is 1 - 0.2/0.7 ≈ 0.71.
            float divider = (speed < 0.5f) ? 1 - speed : speed;
            // Unlike the other factors, the difference is value minus optimum, so the sign points
            // the opposite way.
            float diffSpeed = speed - getFloatParam("speed_opti");
            t_speed = 1 - Mathf.Abs(diffSpeed)/divider;
            speedSign = Mathf.Sign(diffSpeed);
        }
        else
        {   
            t_speed = 0;
        }

        if(t_speed < limitingTimingValue)
        {
            limitingTimingType = YRTimingFactorType.SPEED;
            limitingTimingSign = speedSign;
            limitingTimingValue = t_speed;
        }

        if(angle >= getFloatParam("angle_min") && angle <= getFloatParam("angle_max"))
        {
            // The divider grows with the angle's size: an angle of -15 gives 60, so with optimum 0
            // the rating is 1 - 15/60 = 0.75.
            float divider = (angle >= 0) ? 45 + angle : 45 - angle;

            float diffAngle = getFloatParam("angle_opti") - angle;
            t_angle = 1 - Mathf.Abs(diffAngle)/divider;
            angleSign = Mathf.Sign(diffAngle);
        }
        else
        {
            t_angle = 0;
        }   

        if(t_angle < limitingTimingValue)
        {
            limitingTimingType = YRTimingFactorType.ANGLE;
            limitingTimingSign = angleSign;
            limitingTimingValue = t_angle;
        }

        if(pose >= getFloatParam("pose_min") && pose <= getFloatParam("pose_max"))
        {
            float divider = (pose < YRWaveData.NB_POSES/2) ? YRWaveData.NB_POSES-pose : pose;
            float diffPose = getFloatParam("pose_opti") - pose;
            t_pose = 1 - Mathf.Abs(diffPose)/divider;
            poseSign = Mathf.Sign(diffPose);
        }
        else
        {
            t_pose = 0;
        }       

        if(t_pose < limitingTimingValue)
        {
            limitingTimingType = YRTimingFactorType.POSE;
            limitingTimingSign = poseSign;
            limitingTimingValue = t_pose;
        }
        
        if(height >= getFloatParam("height_min") && height <= getFloatParam("height_max"))
        {
            // Same nearer-end divider as speed, on the height ratio.
            float divider = (height < 0.5f) ? 1 - height : height;
            float diffHeight = getFloatParam("height_opti") - height;
            t_height = 1 - Mathf.Abs(diffHeight)/divider;
			heightSign = Mathf.Sign(diffHeight);

            // Above the full wave height the rating is further scaled by projectionZ.
            if(height>1)
            {
                t_height *= projectionZ;
            }
        }       
        else
        {
            t_height = 0;
        }

        if(t_height < limitingTimingValue)
        {
            limitingTimingType = YRTimingFactorType.HEIGHT;
            limitingTimingSign = heightSign;
            limitingTimingValue = t_height;
        }

        //--- End simple perf timing ---\\

        float coefHollow = getFloatParam("hollow_weight");
        float coefSpeed = getFloatParam("speed_weight");
        float coefAngle = getFloatParam("angle_weight");
        float coefPose = getFloatParam("pose_weight");
        float coefHeight = getFloatParam("height_weight");

        float ret = t_hollow * coefHollow + t_speed * coefSpeed + t_angle * coefAngle + t_pose *coefPose + t_height *coefHeight;
        // Weights that sum to zero make this division non-finite.
        ret /= coefHollow + coefSpeed + coefAngle + coefPose + coefHeight;
        ret *= (1 - _rider.getTubeDeepness()/1.5f);

        if (AppParams.Instance.logTricks)
        {
            Debug.Log("Hollow : " + (t_hollow * coefHollow) + " / " + coefHollow + " - Sign : " + hollowSign + "\n" +
            "Speed : " + (t_speed * coefSpeed) + " / " + coefSpeed + " - Sign : " + speedSign + "\n" +
            "Angle : " + (t_angle * coefAngle) + " / " + coefAngle + " - Sign : " + angleSign + "\n" +
            "Pose : " + (t_pose * coefPose) + " / " + coefPose + " - Sign : " + poseSign + "\n" +
            "Height : " + (t_height * coefHeight) + " / " + coefHeight + " - Sign : " + heightSign + "\n");
        }       

        // Only the limiting type and sign are kept; ret is not stored in __timing.
        __limitingTimingType = limitingTimingType;
        __limitingTimingSign = limitingTimingSign;
		
		return ret;
    }

    public float getHeightOpti()
    {
        return getFloatParam("height_opti");
    }

    public void setSkill(float _skill)
    {
        __skill = _skill * 0.01f;
    }

    public bool GetIsFinishTubeBonus()
    {
        return __finishTubeBonus;
    }

    public bool getWillFall()
    {
        return __willFall;
    }

    public void setWillFall( bool _willFall)
    {
        __willFall = _willFall;
    }

    public bool getWillFallByTime()
    {
        return __willFallByTime;
    }

    public void setWillFallByTime( bool _willFallByTime)
    {
        __willFallByTime = _willFallByTime;
    }

    public bool isAirTrick()
    {
        return __isAirTrick;
    }

    public bool isMidLandingTrick()
    {
        return __isMidLandingTrick;
    }

    public bool isTrickWithLandingAnim()
    {
        return __isTrickWithLandingAnim;
    }

    public void setIsDoingAltTrick(bool _isDoingAltTrick)
    {
        __isDoingAltTrick=_isDoingAltTrick;
    }

    public float getMinExecTime(float _timing)
    {
        float min = getFloatParam("exec_time_0");
        float max = getFloatParam("exec_time_100");
        
        float coefSkill = 0.5f + __skill*0.5f;
        float temp = _timing * coefSkill;
        
        float ret = Mathf.Lerp(min, max, temp);

        return ret;
    }

    public float getMinExecTimeAltTrick(float _timing)
    {
        if(__hasAltTrick)
        {
            float min = getFloatParam("exec_time_0") * __altTimeCoef;
            float max = getFloatParam("exec_time_100") * __altTimeCoef;
            
            float coefSkill = 0.5f + __skill*0.5f;
            float temp = _timing * coefSkill;
            
            float ret = Mathf.Lerp(min, max, temp);

            return ret;
        }

        return -1;
    }

    public float getRotYEnd()
    {
        return __rotYEnd;
    }

    public float getRotYDeb()
    {
        return __rotYDeb;
    }

    public float getRotYEndRelative()
    {
        return __rotYEndRelative;
    }

    /// <summary>
    /// Interpolates from the start to the end angle by the fraction of time elapsed. Angles above
    /// 180 are shifted down by 360 to get the difference, but the unshifted start is used as the
    /// base. Negative results are wrapped, while results of 360 or more are returned as is; for
    /// example, 350 to 20 gives 365 halfway.
    /// </summary>
    public float getCurrentRotY()
    {
        float percentTrick = __dt/__length;
       
        float toRotYEnd = __rotYEnd;

        if(__rotYEnd > 180)
        {
            toRotYEnd -= 360;
        }

        float toRotYDeb = __rotYDeb;

        if(__rotYDeb > 180)
        {
            toRotYDeb -= 360;
        }

        float currentRotY = __rotYDeb+ (toRotYEnd - toRotYDeb) * percentTrick;       

        if(currentRotY < 0)
        {
            currentRotY = 360 + currentRotY;
        }        

        return currentRotY;
    }
    
    /// <summary>
    /// Returns the air-trick flag.
    /// </summary>
    public bool canFinishInAir()
    {
        if(!__isAirTrick)
        {
            return false;
        }
        return true;
    }

    public float getSprayStart()
    {
        return __sprayStart;
    }

    public float getSprayEnd()
    {
        return __sprayEnd;
    }    

    public float getSprayPower()
    {
        return __sprayPower;
    }

    /// <summary>
    /// Exact, case-sensitive match against three animation names.
    /// </summary>
    public bool isHighTrick()
    {
        return __animName.Equals("roller") || __animName.Equals("roller_tailslide") || __animName.Equals("roller360");
    }
	
    public string GetReport()
    {
        return __report;
    }

    /// <summary>
    /// Only records the start snapshot; no rating is computed here.
    /// </summary>
    public void ProcessTiming(YRRiderCtrl _rider)
    {
        SetTimingValues(_rider);
    }

    
    public void SetTimingValues(float riderStartAngle, float riderStartSpeed, float riderStartHeight, float waveStartBreaking, float waveStartHollow)
    {
        this.riderStartAngle = riderStartAngle;

        this.riderStartSpeed = riderStartSpeed;

        this.riderStartHeight = riderStartHeight;

        this.waveStartBreaking = waveStartBreaking;

        this.waveStartHollow = waveStartHollow;
    }

    /// <summary>
    /// Reads the rider with the same normalisation CalculateTiming uses. The breaking value comes
    /// from getStateAndTime and the hollow from getHollow.
    /// </summary>
    public void SetTimingValues(YRRiderCtrl _rider)
    {
        riderStartAngle = _rider.getRotationY();

        riderStartSpeed = _rider.getSpeed() / _rider.getMaxSpeed();

        riderStartHeight = _rider.y / _rider.getHeight();

        waveStartBreaking = _rider.getStateAndTime();

        waveStartHollow = _rider.getHollow();
    }

    /// <summary>
    /// Builds a new YRTrickScore from the current snapshot, replacing any previous one; run it
    /// after SetTimingValues or the snapshot is all zeros.
    /// </summary>
    public void ProcessScore(YRTrickCalibration trickCalibration, YRScoreCalibration scoreCalibration, int repeatMalus)
    {
        __score = new YRTrickScore(trickCalibration, scoreCalibration, __scoreConfig, repeatMalus, riderStartAngle, riderStartSpeed, riderStartHeight, waveStartBreaking, waveStartHollow);
    }

    //--///---///--|| GET FINAL SCORE ||--//---///--\\
    public float GetFinalScore()
    {
        // This and the three getters below read __score, so they throw until ProcessScore has run.
        return __score.finalScore;
    }

    public YRTimingClassification GetFinalClassification()
    {
        return __score.finalClassification;
    }

    public string GetFinalClassificationName()
    {
        return YRTimingClassificationUtil.convertYRTimingClassificationToText(__score.finalClassification);
    }

    public float GetFinalTimingScoreSum()
    {
        return __score.scoreSum;
    }

    //--///---///--|| GET TO STRING ||--//---///--\\
    public string ToString()
    {
        // Declared without override, so it is used only through a YRTrick-typed reference; through
        // an object reference the default ToString runs.
        return __screenName + " - " + GetFinalTimingScoreSum() + "/10 " + GetFinalClassificationName() + " : " + GetFinalScore() + "pts " + (GetIsFinishTubeBonus() ? " + Tube" : string.Empty);
    }
}
