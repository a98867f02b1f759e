/*
 * Base for Firebase Remote Config setup: a subclass supplies the default values, and init
 * registers them, checks the Firebase dependencies and, if they are available, fetches remote
 * values. After the fetch, a successful status activates the fetched values and runs the success
 * callback once. Failed and pending fetches are only logged.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Threading.Tasks;
using Firebase;

public abstract class FirebaseRemoteConfig : MonoBehaviour
{
    Firebase.DependencyStatus dependencyStatus = Firebase.DependencyStatus.UnavailableOther;
    private System.Action onFetchDataSuccess;
    public bool isFirebaseInitialized = false;
    public void init(System.Action onFetchDataSuccess = null) {
        Firebase.RemoteConfig.FirebaseRemoteConfig.SetDefaults(getDefaults());
        // Runs as a task continuation; reading task.Result throws if the dependency check itself
        // faulted, and with any status other than Available no fetch happens and the callback
        // never runs.
        FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => {
            dependencyStatus = task.Result;
            if (dependencyStatus == Firebase.DependencyStatus.Available)
            {
                InitializeFirebase();
                FetchDataAsync(onFetchDataSuccess);
            }
            else {
                Debug.Log("Could not resolve all Firebase dependencies: " + dependencyStatus);
            }   
        });
    }
    void InitializeFirebase() {
       
        Debug.Log("RemoteConfig configured and ready!");
        isFirebaseInitialized = true; 
    }

    public Task FetchDataAsync(System.Action onFetchDataSuccess = null)
    {
        // Replaces any callback still waiting from an earlier fetch.
        this.onFetchDataSuccess = onFetchDataSuccess;
        Debug.Log("Fetching data...");
        System.Threading.Tasks.Task fetchTask =
        Firebase.RemoteConfig.FirebaseRemoteConfig.FetchAsync();
        return fetchTask.ContinueWith(FetchComplete);
    }

    void FetchComplete(Task fetchTask) {
        if (fetchTask.IsCanceled)
        {
            Debug.Log("Fetch canceled.");
        }
        else if (fetchTask.IsFaulted)
        {
            Debug.Log("Fetch encountered an error.");
        }
        else if (fetchTask.IsCompleted)
        {
            Debug.Log("Fetch completed successfully!");
        }

        // The status is read from Info whatever the task state above, so a cancelled or faulted
        // task still lands in one of these cases.
        var info = Firebase.RemoteConfig.FirebaseRemoteConfig.Info;
        switch (info.LastFetchStatus)
        {
            case Firebase.RemoteConfig.LastFetchStatus.Success:
                // Fetched values take effect only after this activation; until then reads return
                // the defaults or values activated earlier.
                Firebase.RemoteConfig.FirebaseRemoteConfig.ActivateFetched();
                Debug.Log(string.Format("Remote data loaded and ready (last fetch time {0}).",
                            info.FetchTime));
                onActivateFetchedFinish();
                break;
            case Firebase.RemoteConfig.LastFetchStatus.Failure:
                // Failure reasons other than Error and Throttled are not logged.
                switch (info.LastFetchFailureReason)
                {
                    case Firebase.RemoteConfig.FetchFailureReason.Error:
                        Debug.Log("Fetch failed for unknown reason");
                        break;
                    case Firebase.RemoteConfig.FetchFailureReason.Throttled:
                        Debug.Log("Fetch throttled until " + info.ThrottledEndTime);
                        break;
                }
                break;
            case Firebase.RemoteConfig.LastFetchStatus.Pending:
                Debug.Log("Latest Fetch call still pending.");
                break;
        }
    }

    
    /// <summary>
    /// Cleared after running so the callback fires once per fetch request.
    /// </summary>
    void onActivateFetchedFinish() {
        if (onFetchDataSuccess != null) {
            onFetchDataSuccess();
            onFetchDataSuccess = null;
        }
    }
   

    public abstract Dictionary<string, object> getDefaults();
}
