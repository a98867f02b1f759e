/*
 * Tracks subscription purchases through a native subscription layer and caches each subscription's
 * validity in PlayerPrefs. A static constructor creates the single instance on a persistent
 * GameObject. Init must run first because it stores the map of price keys to subscription IDs,
 * which Subs and the query results depend on. Requests pass this GameObject's name and a method
 * name, and results come back through those public methods, which update the cache and fire the
 * stored one-shot callbacks. DidSubValid reads only that cache.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SubsManager : MonoBehaviour
{
    public static SubsManager instance;
    public const string TAG = "SubsManager ";

    /// <summary>
    /// Runs before the type is first used, so instance is set before any member call; the object
    /// survives scene loads so callbacks addressed by name still find it.
    /// </summary>
    static SubsManager()
    {
        GameObject gameObject = new GameObject(nameof(SubsManager));
        instance = gameObject.AddComponent<SubsManager>();
        DontDestroyOnLoad(gameObject);
    }

    #region 数据

    /// <summary>
    /// Keys look like price&lt;N&gt; and values are subscription IDs; null until Init is called.
    /// </summary>
    Dictionary<string, string> SubsIDsDic;

    public void Init(string publicKey, Dictionary<string, string> SubsIDsDic)
    {
        Debug.Log("SubsManager Init");
        this.SubsIDsDic = SubsIDsDic;
        if (!CompanySDKInterfaces.Statistics.DidInit)
        {
            CompanySDKInterfaces.Statistics.Init();
        }
        CompanySDKInterfaces.Subscription.Init(publicKey);
    }

    public void PrepareSubscribe(int SceneID = 1)
    {
        Debug.Log("SubsManager PrepareSubscribe " + SceneID);
        CompanySDKInterfaces.Subscription.PrepareSubscribe(SceneID, gameObject.name, "PrepareSubscribeFinish");
    }
    public void QuitSubscribe()
    {
        CompanySDKInterfaces.Subscription.QuitSubscribe();
    }

    /// <summary>
    /// Only the latest pair is kept, so a second query before the first answers replaces the
    /// earlier callbacks; each is cleared after firing so it runs once.
    /// </summary>
    System.Action OnQueryAllSubsPurchasesSuccess = null;
    System.Action OnQueryAllSubsPurchasesFail = null;
    public void QueryAllSubsPurchases(System.Action onQueryAllSubsPurchasesSuccess = null, System.Action onQueryAllSubsPurchasesFail = null)
    {
        Debug.Log("SubsManager QueryAllSubsPurchases");
        OnQueryAllSubsPurchasesSuccess = onQueryAllSubsPurchasesSuccess;
        OnQueryAllSubsPurchasesFail = onQueryAllSubsPurchasesFail;
        CompanySDKInterfaces.Subscription.QueryAllSubsPurchases(gameObject.name, "OnQueryAllSubsPurchasesFinish");
    }


    public void OnQueryAllSubsPurchasesFinish(string result)
    {
        Debug.Log("SubsManager OnQueryAllSubsPurchasesFinish " + result);
        // Only the exact string "1" counts as success; any other result, including null, goes to
        // the fail branch.
        if ("1".Equals(result))
        {
            UpdateLocalValue();
            if (OnQueryAllSubsPurchasesSuccess != null)
            {
                OnQueryAllSubsPurchasesSuccess();
                OnQueryAllSubsPurchasesSuccess = null;
            }
        }
        else
        {
            if (OnQueryAllSubsPurchasesFail != null)
            {
                OnQueryAllSubsPurchasesFail();
                OnQueryAllSubsPurchasesFail = null;
            }
        }
    }

    /// <summary>
    /// Reflects the last query or purchase result, not a live store check; IDs never cached read as
    /// false.
    /// </summary>
    public bool DidSubValid(string id)
    {
        return GetSubsStatus(id);
    }

    /// <summary>
    /// One pending purchase at a time; a new Subs call overwrites both the ID and the callback.
    /// </summary>
    string LastSubsID;
    Action<string> OnSubsSuccess = null;
    public void Subs(string subsID, Action<string> onSubsSuccess)
    {
        LastSubsID = subsID;
        int itemIdx = SubsIDToItemIndex(subsID);
        Debug.Log("SubsManager Subs:" + subsID + " " + itemIdx);
        OnSubsSuccess = onSubsSuccess;
        CompanySDKInterfaces.Subscription.Subs(gameObject.name, "OnSubsFinish", itemIdx);
    }

    /// <summary>
    /// Reverse lookup by value, e.g. {"price2": "sub_month"} with id "sub_month" gives 2 - 1 = 1.
    /// If no value matches, key stays empty and Substring(5) throws ArgumentOutOfRangeException.
    /// </summary>
    int SubsIDToItemIndex(string id)
    {
        string key = string.Empty;
        foreach (string k in SubsIDsDic.Keys)
        {
            if (SubsIDsDic[k].Equals(id))
            {
                key = k;
                break;
            }
        }
        int res = int.Parse(key.Substring("price".Length)) - 1;
        return res;
    }

    public void PrepareSubscribeFinish()
    {
        Debug.Log("SubsManager PrepareSubscribeFinish");
    }

    /// <summary>
    /// Expects "OK,&lt;value&gt;" and passes the second part to the callback; any other first part
    /// changes nothing, leaving the pending callback set.
    /// </summary>
    public void OnSubsFinish(string result)
    {
        Debug.Log("SubsManager OnSubsFinish " + result);
        string[] strs = result.Split(',');
        if ("OK".Equals(strs[0]))
        {
            SetSubsStatus(LastSubsID, true);
            if (OnSubsSuccess!=null)
            {
                OnSubsSuccess(strs[1]);
                OnSubsSuccess = null;
            }
        }
    }
    #endregion

    #region 内部逻辑

    /// <summary>
    /// Overwrites every configured ID's flag with the native answer, so expired subscriptions
    /// become false.
    /// </summary>
    void UpdateLocalValue()
    {
        foreach (string subID in SubsIDsDic.Values)
        {
            SetSubsStatus(subID, CompanySDKInterfaces.Subscription.DidSubValid(subID));
        }
    }

    /// <summary>
    /// Each subscription ID gets its own int key: 1 when valid, 0 otherwise.
    /// </summary>
    private const string KeyLocalDataPre = "SubsManager.LocalData.";
    private void SetSubsStatus(string key, bool valid)
    {
        PlayerPrefs.SetInt(KeyLocalDataPre + key, valid ? 1 : 0);
    }

    private bool GetSubsStatus(string id)
    {
        return PlayerPrefs.GetInt(KeyLocalDataPre + id, 0) == 1;
    }

    #endregion

}
