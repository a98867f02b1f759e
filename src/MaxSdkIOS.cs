/// <summary>
/// This class is the iOS specific SDK wrapper that encapsulates all native APIs that need to be called by the Unity layer.
/// </summary>
public class MaxSdkiOS : MaxSdkBase
{
    /// <summary>
    /// Registers callbacks once, on first use of the type.
    /// </summary>
    static MaxSdkiOS()
    {
        InitCallbacks();
    }
}
