using UnityEngine;

public class GamePlayManager : MonoBehaviour
{
    public static GamePlayManager instance;

    /// <summary>
    /// The continue-by-video offer, set in the scene.
    /// </summary>
    public GameObject continueAdsPanel;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Withdraws the continue-by-video offer.
    /// </summary>
    public void CancleAdsShow()
    {
        continueAdsPanel.SetActive(false);
    }
}
