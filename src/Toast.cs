using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Toast : MonoBehaviour
{
    public static Toast instance;

    public Text text;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Shows the message, then hides it after that many seconds.
    /// </summary>
    public void ShowMessage(string msg, float seconds)
    {
        text.text = msg;
        text.gameObject.SetActive(true);
        StartCoroutine(HideDelay(seconds));
    }

    private IEnumerator HideDelay(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        text.gameObject.SetActive(false);
    }
}
