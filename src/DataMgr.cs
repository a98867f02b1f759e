/*
 * Loads a named JSON table from Resources and parses it with LitJson. Init does nothing.
 */
using LitJson;

public class DataMgr
{
    
    public static JsonData LoadTableJsonData(string name)
    {
        // Resources.Load paths are relative to a Resources folder and omit the file extension.
        string strFilePath = "JsonFile/" + name;
        //加载TextAsset
        UnityEngine.TextAsset textAsset = UnityEngine.Resources.Load(strFilePath, typeof(UnityEngine.TextAsset)) as UnityEngine.TextAsset;
        //初始化
        JsonData jsonData = JsonMapper.ToObject(textAsset.text);
        return jsonData;
    }

    public static void Init()
    {
    }
}
