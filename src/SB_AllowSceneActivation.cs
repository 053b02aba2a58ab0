using UnityEngine;

public class SB_AllowSceneActivation : MonoBehaviour {

    public bool AutoAllowAfterDelay = false;
    public float AutoAllowDelay = 5.0f;

    void Start()
    {
        // Allows activation after AutoAllowDelay seconds even without a click, when
        // AutoAllowAfterDelay is set.
        if (AutoAllowAfterDelay)
            Invoke("OnClick", AutoAllowDelay);
    }

    void OnClick()
    {
        UnityEngine.Debug.Log ("ALLOWING SCENE ACTIVATION FROM BUTTON");
        BackgroundSceneLoader.Instance.AllowSceneActivation();
    }
}
