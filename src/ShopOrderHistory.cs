/*
 * Keeps shop orders in an in-memory list and answers which products were bought, counting only
 * orders whose IsCompleted check passes. Orders are appended as given, with no duplicate or null
 * checks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShopOrderHistory : MonoBehaviour
{
    private List<ShopOrder> m_OrderHistory = new List<ShopOrder>();

    #region PUBLIC

    // List all the items that are purchased in the order history
    public List<string> GetPurchasedItemIds()
    {
        List<string> items = new List<string>();

        foreach (ShopOrder order in m_OrderHistory)
        {
            if (order.IsCompleted())
            {
                // A product bought in several completed orders is listed once per order.
                items.Add(order.ProductId);
            }
        }

        return items;
    }

    public bool IsProductPurchased(string productId)
    {
        foreach (ShopOrder order in m_OrderHistory)
        {
            // An empty history, or one with no completed match, gives false; the loop stops at the
            // first match.
            if (order.IsCompleted() && order.ProductId.Equals(productId))
            {
                return true;
            }
        }

        return false;
    }

    public void AddOrderToHistory(ShopOrder order)
    {
        m_OrderHistory.Add(order);
    }

    #endregion
}
