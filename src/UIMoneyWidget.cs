/*
 * Keeps a money label in step with the user's balance: Awake finds the child label by name, Start
 * subscribes SetMoneyCount to balance updates, OnDestroy unsubscribes, and each update activates
 * the label and writes the number.
 */
using UnityEngine;

public class UIMoneyWidget : MonoBehaviour
{
    private UILabel m_MoneyCount;
   

    private void Awake()
    {
        m_MoneyCount = transform.Find("Label - Money Counter").GetComponent<UILabel>();

        if (m_MoneyCount == null)
        {
            Debug.LogError("Error getting component");
        }
    }

    private void Start()
    {
        UserBalanceManager.SubscribeToCallbacks(SetMoneyCount);
    }


    public void OnDestroy()
    {
        UserBalanceManager.UnsubscribeFromCallbacks(SetMoneyCount);
    }

    public void SetMoneyCount(int count)
    {
        m_MoneyCount.gameObject.SetActive(true);
        m_MoneyCount.text = count.ToString();
    }
}
