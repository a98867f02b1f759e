using System.Collections.Generic;
using UnityEngine;

public class GameFirebaseRemoteConfig : FirebaseRemoteConfig
{
    // Start is called before the first frame update
    void Start()
    {
        init();
        DontDestroyOnLoad(this);
    }

    public override Dictionary<string, object> getDefaults()
    {
        Dictionary<string, object> defaults = new Dictionary<string, object>();

        return defaults;
    }
}
