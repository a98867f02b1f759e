/*
 * Keeps the chosen star grade and lights that many star objects; disabling the panel clears the
 * stars and locks the OK button until a star is picked again.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarChanging : MonoBehaviour {
    public GameObject[] Stars;
    public Button OKBtn;
    [HideInInspector]
    public int Grade;

    //还原星星状态
    void OnDisable()
    {
        foreach (GameObject star in Stars)
        {
            star.SetActive(false);
        }
        OKBtn.interactable = false;
    }
	
    public void ChangeStar(int grade)
    {
        // Out-of-range grades are only logged: the value is still stored, 0 lights no stars and
        // anything above 5 lights all five. Stars needs at least five entries.
        if (grade < 1 || grade > 5) {
            Debug.LogError("Grade Error:" + grade);
        }
        this.Grade = grade;

        for (int i = 0; i < 5; i++)
        {
            if (i < grade)
            {
                Stars[i].SetActive(true);
            }
            else
            {
                Stars[i].SetActive(false);
            }
        }
        
        OKBtn.interactable = true;
    }
}
