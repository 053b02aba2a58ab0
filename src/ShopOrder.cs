/*
 * Holds one shop order as read-only values set once in the constructor. It can convert that order
 * into a Parse object of class ShopOrder, and IsCompleted checks the stored transaction state.
 */
using System;

using Parse;

public class ShopOrder
{
    ///
    /// Constructor
    ///

    public ShopOrder(string facebookId, string productId, string transactionState, DateTime lastmodified)
    {
        // The values are stored as given, with no null checks.
        m_FacebookId = facebookId;
        m_ProductId = productId;
        m_TranscationState = transactionState;
        m_LastModification = lastmodified;
    }

    ///
    /// Public functions
    ///

    public string FacebookId     { get { return m_FacebookId; } }
    public string ProductId      { get { return m_ProductId; } }
    public string TranscationState{ get{ return m_TranscationState; } }
    public DateTime LastModification { get{ return m_LastModification; } }

    public bool IsCompleted()
    {
        // This is an exact, case-sensitive match against "completed"; any other state returns
        // false, and a null state throws.
        if (m_TranscationState.Equals("completed"))
            return true;
        return false;
    }

    /// <summary>
    /// Builds a "ShopOrder" object without saving it. FacebookID takes FB.UserId at call time.
    /// </summary>
    public ParseObject ToParseObject()
    {
        ParseObject obj = new ParseObject("ShopOrder");
        obj["FacebookID"] = FB.UserId;
        obj["ProductID"] = m_ProductId;
        // The TranscationState value is written under the column name TransactionState.
        obj["TransactionState"] = m_TranscationState;
        obj["LastModified"] = m_LastModification;
        return obj;
    }

    ///
    /// Private fields
    ///

    private string m_FacebookId;
    private string m_ProductId;
    private string m_TranscationState;
    private DateTime m_LastModification;
}
