/*
 * Rating dialog: OK reports the chosen star grade, saves it under comentgrade and opens the store
 * page only for five stars. IsShouldShowPanel uses the saved grade and the show count to decide
 * whether to offer the dialog again.
 */
using UnityEngine;
using UnityEngine.UI;

public class RatingPanel : MonoBehaviour {

    public static string URL = "https://play.google.com/store/apps/details?id=com.example.game";

    public Button OKBtn, CloseBtn;

    public StarChanging StarChanging;
    public System.Action<int> OnRatingOKBtnClick;
    public System.Action OnRatingCloseBtnClick;

    public void OnCloseClick()
    {
        if (OnRatingCloseBtnClick != null)
        {
            OnRatingCloseBtnClick();
        }
        gameObject.SetActive(false);
    }

    public void OnOKClick()
    {
        if (OnRatingOKBtnClick != null)
        {
            OnRatingOKBtnClick(StarChanging.Grade);
        }

        PlayerPrefs.SetInt("comentgrade", StarChanging.Grade);
        PlayerPrefs.Save();

        if (StarChanging.Grade == 5)
        {
            Application.OpenURL(RatingPanel.URL);
        }
        gameObject.SetActive(false);

    }

    public static bool IsShouldShowPanel(int idx = 0)
    {
        int pGrade = PlayerPrefs.GetInt("comentgrade", 0);
        // A saved 1, 2 or 5 stops the panel; 0 (never rated), 3 or 4 go on to the show-count
        // check, so a saved 4 with a count of 0 returns true.
        if (pGrade > 0 && pGrade < 3)
        {
            //已评分 小于3分不再弹出
            return false;
        }
        else if (pGrade == 5)
        {
            //5分
            return false;
        }
        if (PropCtrl.s_RatingShowCount > 0)
        {
            //已经弹出过一次
            return false;
        }
        return true;
    }
}
