/*
 * Keeps A/B-test config values: Init stores the key list and defaults, then after a 3-second delay
 * Fetch asks the ABTest SDK to fetch and to report back by calling OnFetchFinish on this object by
 * name. A status of "1" copies each SDK value whose key is in Defaults into PlayerPrefs and
 * deletes saved values the SDK no longer has. GetIntValue and GetStringValue read those saved
 * strings and fall back to the Defaults entry. Init must run before Fetch or the getters, since
 * they use Sids and Defaults.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class ABTestManager : MonoBehaviour
{
    public static ABTestManager Instance;
    public const string TAG = "ABTestManager ";
    /// <summary>
    /// Runs on the first access to the type, so Instance exists before any scene code calls Init,
    /// and the object survives scene loads.
    /// </summary>
    static ABTestManager()
    {
        GameObject gameObject = new GameObject("ABTestManager");
        Instance = gameObject.AddComponent<ABTestManager>();
        DontDestroyOnLoad(gameObject);
    }
    private List<int> Sids;
    private Dictionary<string, object> Defaults;
    private System.Action<bool> OnFetchFinishAction;
    private const string KeyLastFectchTime = "CompanySDK.LastFectchTime";
    private const string KeyLocalDataPre = "GameGG0RemoteConfig.LocalData.";
    public void Init(int Cid,int IDForProtocol19, List<int> sids,Dictionary<string, object> defaults, System.Action<bool> onFetchFinishAction)
    {
        this.OnFetchFinishAction = onFetchFinishAction;
        CompanySDKInterfaces.ABTest.Init(Cid,IDForProtocol19);
        Sids = sids;
        this.Defaults = defaults;
        StartCoroutine(FetchDelay(onFetchFinishAction));
    }

    private IEnumerator FetchDelay(System.Action<bool> onFetchFinishAction)
    {
        yield return new WaitForSeconds(3.0f);
        Fetch(onFetchFinishAction);
    }

    public void Fetch(System.Action<bool> onFetchFinishAction)
    {
        UnityEngine.Debug.Log(TAG + "Fectch");
        this.OnFetchFinishAction = onFetchFinishAction;
        int[] sids= Sids.ToArray();
        // The SDK calls back by object name and method name, so the GameObject must keep the name
        // given in the static constructor and OnFetchFinish must stay public with this name.
        CompanySDKInterfaces.ABTest.Fectch(gameObject.name, "OnFetchFinish", sids, CompanySDKInterfaces.BuySDK.GetUserType(), CompanySDKInterfaces.BuySDK.GetChannel());

        // Saved as whole seconds since the Unix epoch, taken when the request is sent, not when
        // the result arrives.
        int localtime =(int)(getTimestamp() / 1000);
        PlayerPrefs.SetInt(KeyLastFectchTime, localtime);
    }
    public void OnFetchFinish(string status)
    {
        Debug.Log(TAG + "OnFetchFinish:" + status);
        if ("1".Equals(status))
        {
            UpdateLocalValue();
        }
        if (OnFetchFinishAction != null){
            OnFetchFinishAction("1".Equals(status));
        }
    }
    private void UpdateLocalValue()
    {
        // Only keys present in Defaults are synced; a key the SDK lacks has its saved value
        // removed so the getters fall back to the default.
        foreach (var key in this.Defaults.Keys)
        {
            if (CompanySDKInterfaces.ABTest.ContainsKey(key))
            {
                PlayerPrefs.SetString(KeyLocalDataPre + key, CompanySDKInterfaces.ABTest.GetStringCfgValue(key));
            }
            else
            {
                if (PlayerPrefs.HasKey(KeyLocalDataPre + key))
                {
                    PlayerPrefs.DeleteKey(KeyLocalDataPre + key);
                }
            }
        }
    }
    public int GetIntValue(string key)
    {
        // Throws KeyNotFoundException if key is not in Defaults, and FormatException if the saved
        // or default string is not an integer.
        return int.Parse(PlayerPrefs.GetString(KeyLocalDataPre + key, Defaults[key].ToString()));
    }

    public string GetStringValue(string key)
    {
        return PlayerPrefs.GetString(KeyLocalDataPre + key,Defaults[key].ToString());
    }
    public static long getTimestamp()
    {
        return (long)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalMilliseconds;
    }
}
