/*
 * Scores a trick that ends on one of several named steps. The rider-parameter constructor stores
 * five rider and wave measures and then runs ProcessScore, which rates each measure against the
 * config's best class and adds that rating's weight into scoreSum before the final classification.
 * ValidateFinalStep is called later with the step the rider reached. It looks up that step's
 * config and uses the scoreSum already built to set the final score, recovery factor and speed and
 * balance losses. The two config classes carry that setup and round-trip it through JSON, writing
 * every enum by name.
 */
using System.Collections.Generic;
using UnityEngine;

public class YRStepTrickScore : YRTrickScore
{
    /// <summary>
    /// Copied from the matched step config in ValidateFinalStep; it keeps its previous value (0 on
    /// a new object) when the step name is not found.
    /// </summary>
    public float step { get; private set; }

    ////--///---///--|| TRICK CONFIG ||--//---///--\\\\
    public YRStepTrickScoreConfig stepTrickConfig;
    /// <summary>
    /// Null until ValidateFinalStep runs, and set back to null by it when the step name matches
    /// nothing.
    /// </summary>
    public YRStepTrickScoreStepConfig stepTrickStepConfig;

    /// <summary>
    /// Cached from AppParams at the start of ProcessScore and read by the step methods later, so it
    /// stays false on an object built by the first constructor.
    /// </summary>
    private bool logScore;

    /// <summary>
    /// Stores only the calibrations and config and runs no scoring, so the rider values and
    /// scoreSum are not set by this class on this path.
    /// </summary>
    public YRStepTrickScore(YRTrickCalibration trickCalibration, YRScoreCalibration scoreCalibration, YRStepTrickScoreConfig stepTrickConfig)
        : base()
    {
        this.scoreCalibration = scoreCalibration;
        this.trickCalibration = trickCalibration;
        this.stepTrickConfig = stepTrickConfig;
    }

    //--///---///--|| RIDER PARAMETERS ||--//---///--\\
    public YRStepTrickScore(YRTrickCalibration trickCalibration, YRScoreCalibration scoreCalibration, YRStepTrickScoreConfig stepTrickConfig,
        float riderAngle, float riderSpeed, float riderHeight, float waveBreaking, float waveHollow)
        : base()
    {
        this.trickCalibration = trickCalibration;
        this.scoreCalibration = scoreCalibration;
        this.stepTrickConfig = stepTrickConfig;

        this.riderAngle = riderAngle;

        this.riderSpeed = riderSpeed;

        this.riderHeight = riderHeight;

        this.waveBreaking = waveBreaking;

        this.waveHollow = waveHollow;

        // Runs last so all five measures are in place before they are rated.
        ProcessScore();
    }

    /// <summary>
    /// Rates the five measures in a fixed order, each adding its weight to scoreSum, then derives
    /// the final classification from the total. For example, five ratings each weighing 2 leave
    /// scoreSum at 10.
    /// </summary>
    protected override void ProcessScore()
    {
        logScore = AppParams.Instance.logScore;
        // Reset first so a second call starts from zero instead of adding to the previous total.
        scoreSum = 0;

        if (logScore) Debug.Log("\n[SSS] Step Trick : " + System.Enum.GetName(typeof(YRTrickName), stepTrickConfig.trickName));

        ProcessRiderAngle();

        ProcessRiderSpeed();

        ProcessRiderHeight();

        ProcessWaveBreaking();

        ProcessWaveHollow();

        // Must follow the five Process steps because it works from the finished sum.
        ProcessFinalClassification();

        if (logScore) Debug.Log("[SSS] Nb points : " + scoreSum + " Class : " + System.Enum.GetName(typeof(YRTimingClassification), finalClassification));
    }

    /// <summary>
    /// Asks the calibration to rate the measured angle against the config's best angle class, then
    /// turns that rating into points through the calibration's weight table. The rating is kept in
    /// a field so later code can read it, not just the points.
    /// </summary>
    protected void ProcessRiderAngle()
    {
        riderAngleClassification = trickCalibration.GetRiderAngleClassification(stepTrickConfig.bestRiderAngle, riderAngle);

        int nbPoints = trickCalibration.GetClassificationWeight(riderAngleClassification);
        scoreSum += nbPoints;

        if (logScore) LogProcess("Angle", riderAngle, System.Enum.GetName(typeof(TrickRiderAngleClassification), stepTrickConfig.bestRiderAngle), riderAngleClassification, nbPoints);
    }

    /// <summary>
    /// Same pattern as the angle: rate against bestRiderSpeed, then add the weight of that rating.
    /// </summary>
    protected void ProcessRiderSpeed()
    {
        riderSpeedClassification = trickCalibration.GetRiderSpeedClassification(stepTrickConfig.bestRiderSpeed, riderSpeed);

        int nbPoints = trickCalibration.GetClassificationWeight(riderSpeedClassification);
        scoreSum += nbPoints;

        if (logScore) LogProcess("Speed", riderSpeed, System.Enum.GetName(typeof(TrickRiderSpeedClassification), stepTrickConfig.bestRiderSpeed), riderSpeedClassification, nbPoints);
    }

    /// <summary>
    /// Same pattern, comparing the stored height with bestRiderHeight.
    /// </summary>
    protected void ProcessRiderHeight()
    {
        riderHeightClassification = trickCalibration.GetRiderHeightClassification(stepTrickConfig.bestRiderHeight, riderHeight);

        int nbPoints = trickCalibration.GetClassificationWeight(riderHeightClassification);
        scoreSum += nbPoints;

        if (logScore) LogProcess("Height", riderHeight, System.Enum.GetName(typeof(TrickRiderHeightClassification), stepTrickConfig.bestRiderHeight), riderHeightClassification, nbPoints);
    }

    /// <summary>
    /// Same pattern, comparing the stored breaking value with bestWaveBreaking.
    /// </summary>
    protected void ProcessWaveBreaking()
    {
        waveBreakingClassification = trickCalibration.GetWaveBreakingClassification(stepTrickConfig.bestWaveBreaking, waveBreaking);

        int nbPoints = trickCalibration.GetClassificationWeight(waveBreakingClassification);
        scoreSum += nbPoints;

        if (logScore) LogProcess("Breaking", waveBreaking, System.Enum.GetName(typeof(TrickWaveBreakingClassification), stepTrickConfig.bestWaveBreaking), waveBreakingClassification, nbPoints);
    }

    /// <summary>
    /// Last of the five ratings; its weight completes scoreSum before the final classification.
    /// </summary>
    protected void ProcessWaveHollow()
    {
        waveHollowClassification = trickCalibration.GetWaveHollowClassification(stepTrickConfig.bestWaveHollow, waveHollow);

        int nbPoints = trickCalibration.GetClassificationWeight(waveHollowClassification);
        scoreSum += nbPoints;

        if (logScore) LogProcess("Hollow", waveHollow, System.Enum.GetName(typeof(TrickWaveHollowClassification), stepTrickConfig.bestWaveHollow), waveHollowClassification, nbPoints);
    }

    /// <summary>
    /// Sets the final results for the step the rider ended on. It needs scoreSum from ProcessScore,
    /// because all three final computations read it. If the step name is unknown, it logs and
    /// returns before touching step, finalScore or the factors, so they keep their earlier values.
    /// </summary>
    public void ValidateFinalStep(string stepName, int repeatMalus)
    {
        stepTrickStepConfig = InitFinalStepConfig(stepName);

        if (stepTrickStepConfig == null)
        {
            // Logged whether or not logScore is on, unlike the other messages here.
            Debug.Log("[YRStepTrickScore] - ERROR : impossible de process le score de " + System.Enum.GetName(typeof(YRTrickName), stepTrickConfig.trickName));
            return;
        }

        if (logScore) Debug.Log("[SSS] - StepTrick final step : " + stepName);

        step = stepTrickStepConfig.step;

        // Stored before ProcessFinalScore because the divisor there reads this field.
        this.repeatMalus = repeatMalus;

        ProcessFinalScore();

        ProcessRecoverFactor();

        ProcessSpeedAndBalanceFactor();
    }

    /// <summary>
    /// Searches the config's steps in list order with ordinal string equality. The first match wins
    /// when names repeat. A null steps list throws before the search.
    /// </summary>
    private YRStepTrickScoreStepConfig InitFinalStepConfig(string stepName)
    {
        List<YRStepTrickScoreStepConfig> steps = stepTrickConfig.steps;

        for (int i = 0; i < steps.Count; i++)
        {
            // A null stepName matches a step whose name is also null.
            if (steps[i].stepName == stepName) return steps[i];
        }

        if (logScore) Debug.Log("[YRStepTrickScore] - " + stepName + " non reconnu en tant que step de " + System.Enum.GetName(typeof(YRTrickName), stepTrickConfig.trickName));

        return null;
    }

    /// <summary>
    /// Divides the calibrated points by 2 raised to repeatMalus. With 0 the divisor is 1, with 1
    /// the score is halved, and with 3 it is divided by 8. A negative value raises the score, for
    /// example -1 doubles it.
    /// </summary>
    protected virtual void ProcessFinalScore()
    {
        // Computes the same divisor as the next line, only for the log.
        if (AppParams.Instance.logScore) Debug.Log("Score divide by " + Mathf.Pow(2.0f, repeatMalus));

        finalScore = scoreCalibration.GetScorePoints(stepTrickStepConfig.pointClassification, scoreSum) / Mathf.Pow(2.0f, repeatMalus);
    }

    /// <summary>
    /// Uses the step's recovery class together with the summed weights.
    /// </summary>
    protected virtual void ProcessRecoverFactor()
    {
        recoverFactor = scoreCalibration.GetRecoverFactor(stepTrickStepConfig.recoveryClassification, scoreSum);
    }

    /// <summary>
    /// Both losses use the same speed-and-balance class but go through separate calibration
    /// lookups.
    /// </summary>
    protected virtual void ProcessSpeedAndBalanceFactor()
    {
        speedLossFactor = scoreCalibration.GetSpeedLoss(stepTrickStepConfig.speedAndBalanceClassification, scoreSum);

        balanceLossFactor = scoreCalibration.GetBalanceLoss(stepTrickStepConfig.speedAndBalanceClassification, scoreSum);
    }
}

//--///---///--|| CONFIG CLASS ||--//---///--\\
[System.Serializable]
public class YRStepTrickScoreConfig
{
    /// <summary>
    /// Within this class the name is used only for logs and for the JSON trickName field.
    /// </summary>
    public YRTrickName trickName;

    /// <summary>
    /// The five best classes are the targets the calibration compares the measured rider and wave
    /// values against.
    /// </summary>
    public TrickRiderAngleClassification bestRiderAngle;

    public TrickRiderSpeedClassification bestRiderSpeed;

    public TrickRiderHeightClassification bestRiderHeight;

    public TrickWaveBreakingClassification bestWaveBreaking;

    public TrickWaveHollowClassification bestWaveHollow;

    /// <summary>
    /// The candidates for ValidateFinalStep; their order decides which one wins when names repeat.
    /// </summary>
    public List<YRStepTrickScoreStepConfig> steps;

    public YRStepTrickScoreConfig(YRTrickName trickName, TrickRiderAngleClassification bestRiderAngle, TrickRiderSpeedClassification bestRiderSpeed, TrickRiderHeightClassification bestRiderHeight,
        TrickWaveBreakingClassification bestWaveBreaking, TrickWaveHollowClassification bestWaveHollow, List<YRStepTrickScoreStepConfig> steps)
    {
        this.trickName = trickName;

        this.bestRiderAngle = bestRiderAngle;

        this.bestRiderSpeed = bestRiderSpeed;

        this.bestRiderHeight = bestRiderHeight;

        this.bestWaveBreaking = bestWaveBreaking;

        this.bestWaveHollow = bestWaveHollow;

        this.steps = steps;
    }

    /// <summary>
    /// Writes each enum as its member name, not its number, which is what InitFromJson expects when
    /// it calls Enum.Parse.
    /// </summary>
    public JSONObject ToJson()
    {
        JSONObject ret = new JSONObject();
        ret.AddField("trickName", System.Enum.GetName(typeof(YRTrickName), trickName));
        ret.AddField("bestRiderAngle", System.Enum.GetName(typeof(TrickRiderAngleClassification), bestRiderAngle));
        ret.AddField("bestRiderSpeed", System.Enum.GetName(typeof(TrickRiderSpeedClassification), bestRiderSpeed));
        ret.AddField("bestRiderHeight", System.Enum.GetName(typeof(TrickRiderHeightClassification), bestRiderHeight));

        ret.AddField("bestWaveBreaking", System.Enum.GetName(typeof(TrickWaveBreakingClassification), bestWaveBreaking));
        ret.AddField("bestWaveHollow", System.Enum.GetName(typeof(TrickWaveHollowClassification), bestWaveHollow));

        JSONObject stepsJson = new JSONObject(JSONObject.Type.ARRAY);

        foreach(YRStepTrickScoreStepConfig step in steps)
        {
            // Each step is added under its stepName. InitFromJson reads them back by walking the
            // values in order and ignoring the keys.
            stepsJson.AddField(step.stepName, step.ToJson());
        }

        ret.AddField("steps", stepsJson);

        return ret;
    }

    /// <summary>
    /// Each enum string is seeded with the NONE or UNDEFINED member name before GetField, so that
    /// name is what gets parsed when the field is not filled in. Enum.Parse throws
    /// ArgumentException on a name the enum does not define.
    /// </summary>
    public void InitFromJson(JSONObject json)
    {
        string valueToInit = System.Enum.GetName(typeof(YRTrickName), YRTrickName.NONE);
        json.GetField(ref valueToInit, "trickName");
        trickName = (YRTrickName)System.Enum.Parse(typeof(YRTrickName), valueToInit);

        valueToInit = System.Enum.GetName(typeof(TrickRiderAngleClassification), TrickRiderAngleClassification.UNDEFINED);
        json.GetField(ref valueToInit, "bestRiderAngle");
        bestRiderAngle = (TrickRiderAngleClassification)System.Enum.Parse(typeof(TrickRiderAngleClassification), valueToInit);

        valueToInit = System.Enum.GetName(typeof(TrickRiderSpeedClassification), TrickRiderSpeedClassification.UNDEFINED);
        json.GetField(ref valueToInit, "bestRiderSpeed");
        bestRiderSpeed = (TrickRiderSpeedClassification)System.Enum.Parse(typeof(TrickRiderSpeedClassification), valueToInit);

        valueToInit = System.Enum.GetName(typeof(TrickRiderHeightClassification), TrickRiderHeightClassification.UNDEFINED);
        json.GetField(ref valueToInit, "bestRiderHeight");
        bestRiderHeight = (TrickRiderHeightClassification)System.Enum.Parse(typeof(TrickRiderHeightClassification), valueToInit);

        valueToInit = System.Enum.GetName(typeof(TrickWaveBreakingClassification), TrickWaveBreakingClassification.UNDEFINED);
        json.GetField(ref valueToInit, "bestWaveBreaking");
        bestWaveBreaking = (TrickWaveBreakingClassification)System.Enum.Parse(typeof(TrickWaveBreakingClassification), valueToInit);

        valueToInit = System.Enum.GetName(typeof(TrickWaveHollowClassification), TrickWaveHollowClassification.UNDEFINED);
        json.GetField(ref valueToInit, "bestWaveHollow");
        bestWaveHollow = (TrickWaveHollowClassification)System.Enum.Parse(typeof(TrickWaveHollowClassification), valueToInit);

        // Rebuilt from scratch, so steps loaded earlier are replaced rather than merged.
        steps = new List<YRStepTrickScoreStepConfig>();
        JSONObject stepsJson = json.GetField("steps");
        foreach (JSONObject stepJson in stepsJson.list)
        {
            YRStepTrickScoreStepConfig stepConfig = new YRStepTrickScoreStepConfig();
            // Each entry is parsed by the step class's own InitFromJson, which uses the same
            // seeding rule.
            stepConfig.InitFromJson(stepJson);

            steps.Add(stepConfig);
        }
    }
}

//--///---///--|| STEP CONFIG ||--//---///--\\
[System.Serializable]
public class YRStepTrickScoreStepConfig
{
    /// <summary>
    /// Compared with == against the name passed to ValidateFinalStep, so case must match exactly.
    /// </summary>
    public string stepName;

    public TrickPointClassification pointClassification;

    public TrickRecoveryClassification recoveryClassification;

    public TrickSpeedAndBalanceLossClassification speedAndBalanceClassification;

    /// <summary>
    /// Becomes YRStepTrickScore.step when this step is validated.
    /// </summary>
    public float step;

    /// <summary>
    /// Needed by YRStepTrickScoreConfig.InitFromJson, which creates an empty instance and then
    /// fills it.
    /// </summary>
    public YRStepTrickScoreStepConfig() {}

    public YRStepTrickScoreStepConfig(string stepName, TrickPointClassification pointClassification,
        TrickRecoveryClassification recoveryClassification, TrickSpeedAndBalanceLossClassification speedAndBalanceClassification, float step)
    {
        this.stepName = stepName;

        this.pointClassification = pointClassification;

        this.recoveryClassification = recoveryClassification;

        this.speedAndBalanceClassification = speedAndBalanceClassification;

        this.step = step;
    }

    public JSONObject ToJson()
    {
        JSONObject ret = new JSONObject();
        ret.AddField("stepName", stepName);
        ret.AddField("pointClassification", System.Enum.GetName(typeof(TrickPointClassification), pointClassification));
        ret.AddField("recoveryClassification", System.Enum.GetName(typeof(TrickRecoveryClassification), recoveryClassification));
        ret.AddField("speedAndBalanceClassification", System.Enum.GetName(typeof(TrickSpeedAndBalanceLossClassification), speedAndBalanceClassification));
        ret.AddField("step", step);

        return ret;
    }

    /// <summary>
    /// stepName and step are read straight into the fields by ref. A fresh instance starts at null
    /// and 0, and only the three enums get an explicit UNDEFINED seed.
    /// </summary>
    public void InitFromJson(JSONObject json)
    {
        json.GetField(ref stepName, "stepName");

        string valueToInit = System.Enum.GetName(typeof(TrickPointClassification), TrickPointClassification.UNDEFINED);
        json.GetField(ref valueToInit, "pointClassification");
        pointClassification = (TrickPointClassification)System.Enum.Parse(typeof(TrickPointClassification), valueToInit);

        valueToInit = System.Enum.GetName(typeof(TrickRecoveryClassification), TrickRecoveryClassification.UNDEFINED);
        json.GetField(ref valueToInit, "recoveryClassification");
        recoveryClassification = (TrickRecoveryClassification)System.Enum.Parse(typeof(TrickRecoveryClassification), valueToInit);

        valueToInit = System.Enum.GetName(typeof(TrickSpeedAndBalanceLossClassification), TrickSpeedAndBalanceLossClassification.UNDEFINED);
        json.GetField(ref valueToInit, "speedAndBalanceClassification");
        speedAndBalanceClassification = (TrickSpeedAndBalanceLossClassification)System.Enum.Parse(typeof(TrickSpeedAndBalanceLossClassification), valueToInit);

        json.GetField(ref step, "step");
    }
}
