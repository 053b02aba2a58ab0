/*
 * Static access point for orders stored in Parse under the ShopOrder class.
 * GetAllPurchasesFromParse queries the orders whose FacebookID equals FB.UserId, appends each one
 * to a shared cache and then marks the cache ready. CacheOrderHistory and IsProductPurchased read
 * that cache, so they are meant to be used after the fetch's callback has run.
 * SaveShopOrderToParse sends one order and only logs the outcome.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Parse;
using System.Threading.Tasks;
using System;

public class ShopOrderManager
{
    //
    // Order History

    private static bool m_IsOrderHistoryReady = false;
    /// <summary>
    /// Local time of the last successful fetch; it holds the default DateTime until then.
    /// </summary>
    private static DateTime m_OrderHistoryLastUpdate;

    // Cache to save all orders from Parse 
    private static ShopOrderHistory m_CacheOrderHistory = new ShopOrderHistory();


    /// <summary>
    /// Public Getteurs
    /// </summary>
    public static bool IsOrderHistoryReady { get { return m_IsOrderHistoryReady; } }

    public static DateTime OrderHistoryLastUpdate { get { return m_OrderHistoryLastUpdate; } }

    public static ShopOrderHistory CacheOrderHistory
    {
        get
        {
            if (IsOrderHistoryReady)
            {
                return m_CacheOrderHistory;
            }
            else
            {
                Debug.LogError("[ShopOrderManager] You are trying to access Order History but it has not been fetched");
                // Until a fetch has completed, callers get null here instead of the cache.
                return null;
            }
        }
    }



    public static bool IsProductPurchased(string productId)
    {
        return CacheOrderHistory.IsProductPurchased(productId);
    }


    public static void GetAllPurchasesFromParse(System.Action callback)
    {
        // When offline, the method returns without calling the callback, so a caller waiting on it
        // gets no signal.
        if (!ConnexionState.IsOnline)
        {
            Debug.LogError("[ShopOrderManager] Can't retrieve orders when you're not connected");
            return;
        }

        Debug.Log("SENDING QUERY FOR ORDERS");

        // Register the query
        ParseQuery<ParseObject> query = ParseObject.GetQuery("ShopOrder")
            .WhereEqualTo("FacebookID", FB.UserId); // FB.UserId

        // Execute the query
        query.FindAsync().ContinueWith(t =>
        {
            // On failure or cancellation nothing is cached, the ready flag keeps its value and the
            // callback is not called.
            if (t.IsFaulted || t.IsCanceled)
            {
                // The query failed
                Debug.LogError("QUERY FAULTED");
            }
            else
            {
                //
                // Retrieve the IEnumerable from ParseObject
                // Build a list of ShopOrder from it

                string FacebookID, ProductId, TransactionState;
                DateTime LastModified;
                IEnumerable<ParseObject> allOrders = t.Result;

                // Results are appended to whatever the cache already holds, because the cache is
                // not cleared before a fetch.
                foreach (ParseObject order in allOrders)
                {
                    FacebookID = order.Get<string>("FacebookID");
                    ProductId = order.Get<string>("ProductID");
                    TransactionState = order.Get<string>("TransactionState");
                    LastModified = order.Get<DateTime>("LastModified");

                    ShopOrder shopOrder = new ShopOrder(FacebookID, ProductId, TransactionState, LastModified);
                    m_CacheOrderHistory.AddOrderToHistory(shopOrder);
                }

                // Update Order History information
                m_IsOrderHistoryReady = true;
                // The ready flag and this timestamp are set only once every result of this query
                // has been added.
                m_OrderHistoryLastUpdate = DateTime.Now;

                // Then if we have a callback launch it 
                if (callback != null)
                {
                    callback();
                }
            }
        });
    }

    public static void SaveShopOrderToParse(ShopOrder order)
    {
        ParseObject parseOrder = order.ToParseObject();

        Debug.Log("[ShopOrderManager] Sending a ParseObject !");

        try
        {
            // The task is not awaited, so the method returns at once and only the continuation
            // logs whether the save succeeded.
            Task saveTask = parseOrder.SaveAsync().ContinueWith(t =>
            {
                if (t.IsCanceled || t.IsFaulted)
                {
                    Debug.LogError("SAVE ORDER TASK HAS FAILED");
                    return;
                }
                else
                {
                    Debug.Log("SAVE ORDER TASK SUCCESS");
                }
            });
        }
        catch
        {
            // This catch only sees exceptions thrown while starting the save; a failed save itself
            // shows up as IsFaulted in the continuation.
            Debug.LogError("ERREUR TASK");
        }
    }
}
