/*
 * Button showing how many Facebook requests are pending; it destroys itself when the user is not
 * logged in. Two repeating timers run from Start: every 3 s FacebookFeaturesManager is asked to
 * recount, and every 0.3 s after a 1 s delay the current count is copied into the label and the
 * children are shown or hidden. A click hands the first pending request to
 * FacebookFeaturesManager.
 */
using UnityEngine;

public class SocialRequestsWidget : SimpleButton
{
    private int NumberOfRequests;
    private UILabel m_NumberOfRequestsLabel;
    private GameObject m_SelfGameObject;

    private void Awake()
    {
        if (!FB.IsLoggedIn)
        {
            // Destroy only takes effect after the current frame, so the return is what stops the
            // label lookup below.
            Destroy(gameObject);
            return;
        }
        
        m_SelfGameObject = gameObject;
        // Requires a child named exactly "Label - Request Count" with a UILabel.
        m_NumberOfRequestsLabel = transform.Find("Label - Request Count").GetComponent<UILabel>();
    }

    void OnEnable()
    {
     
    }

    void OnDisable()
    {
        
    }

    void Start()
    {
        InvokeRepeating("GetNumberOfRequestsFromFeaturesManager", 1.0f, 0.3f);
        InvokeRepeating("UpdateNumberOfRequests", 0f, 3.0f);
    }

    protected override void Action()
    {
        FacebookFeaturesManager.Instance.TreatFacebookFirstPendingRequest();
    }

    public void GetNumberOfRequestsFromFeaturesManager()
    {
        NumberOfRequests = FacebookFeaturesManager.Instance.NumberOfPendingRequests;
        
        // Counts above nine are capped in the text: 9 shows "9", 12 shows "9+".
        if (NumberOfRequests <= 9)
        {
            m_NumberOfRequestsLabel.text = NumberOfRequests.ToString();
        }
        else
        {
            m_NumberOfRequestsLabel.text = "9+";
        }

        m_NumberOfRequestsLabel.MarkAsChanged();

        // Zero hides the children rather than this object, so the object and both timers keep
        // running and the badge can reappear.
        if (NumberOfRequests == 0)
        {
            HideWidget();
        }
        else
        {
            ShowWidget();
        }
    }

    public void UpdateNumberOfRequests()
    {
        FacebookFeaturesManager.Instance.CountFacebookPendingRequests();
    }

    public void HideWidget()
    {
        // Only direct children are toggled, including the count label.
        foreach(Transform child in transform)
        {
            child.gameObject.SetActive(false);
        }
    }

    public void ShowWidget()
    {
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(true);
        }
    }
}
