// Stand-in for Firebase (Firebase.FirebaseApp, Firebase.DependencyStatus, Firebase.RemoteConfig): the
// dependencies are always available, and the remote-config server holds the defaults it was given; a
// fetch of them succeeds and Info says so, with its time.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
        UnavailableOther
    }

    public static class FirebaseApp
    {
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}

namespace Firebase.RemoteConfig
{
    public enum LastFetchStatus
    {
        Success,
        Failure,
        Pending
    }

    public enum FetchFailureReason
    {
        Error,
        Throttled
    }

    public class ConfigInfo
    {
        public LastFetchStatus LastFetchStatus { get; internal set; } = LastFetchStatus.Pending;
        public FetchFailureReason LastFetchFailureReason { get; internal set; }
        public DateTime FetchTime { get; internal set; }
        public DateTime ThrottledEndTime { get; internal set; }
    }

    public static class FirebaseRemoteConfig
    {
        static Dictionary<string, object> server = new Dictionary<string, object>();

        public static ConfigInfo Info { get; } = new ConfigInfo();

        public static void SetDefaults(IDictionary<string, object> defaults)
        {
            server = new Dictionary<string, object>(defaults);
        }

        public static Task FetchAsync()
        {
            Info.LastFetchStatus = LastFetchStatus.Success;
            Info.FetchTime = DateTime.Now;
            return Task.CompletedTask;
        }

        public static void ActivateFetched()
        {
            // The fetched values are the defaults the server holds, so there is nothing to swap in.
        }
    }
}
