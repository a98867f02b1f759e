/*
 * Shows a money amount with an icon from GeneralFunction's sprite list and plays an Animator clip,
 * either in place or followed by a slide toward targetObj. The fly version waits, eases the object
 * toward the target, then hides it and restores the local position saved in Start so it can be
 * shown again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 금액 변경표시 에니메니션
/// </summary>
public class MoneyEffect : MonoBehaviour
{
    public Text moneyText;
    public Image moneyImage;
    public Transform targetObj;
    Vector3 mLocalPostion;
    void Start()
    {
        mLocalPostion = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void ShowGetMoneyEffect(float x, int type = 0)
    {
        moneyImage.sprite = GeneralFunction.intance.moneyTextSprs[type];
        moneyText.text = GetMoneyStr(x);
        Animator anim = GetComponent<Animator>();
        // Rebind resets the Animator so the clip restarts from its first frame even when it is
        // already playing.
        anim.Rebind();
        anim.Play("MoneyMove");
    }
    /// <summary>
    /// Fewer decimals for larger amounts, for example 42.5 gives "42.50" and 0.005 gives "0.005".
    /// </summary>
    public static string GetMoneyStr(float gold)
    {
        if (gold > 999)
        {
            return gold.ToString("#0");
        }
        else
           if (gold > 99)
        {
            return gold.ToString("#0.0");
        }
        else
            if (gold > 9)
        {
            return gold.ToString("#0.00");
        }
        else
            if (gold < 0.0099f && gold > 0)
        {
            return gold.ToString("#0.000");
        }
        return gold.ToString("#0.00");
    }
    public void ShowFlyEffect(float x, int type = 0)
    {
        moneyImage.sprite = GeneralFunction.intance.moneyTextSprs[type];
        moneyText.text = GetMoneyStr(x);
        Animator anim = GetComponent<Animator>();
        anim.Rebind();
        anim.Play("Money");
        StartCoroutine(MoveToPosition(1.2f));
    }

    IEnumerator MoveToPosition(float delay)
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        while (Vector3.Distance(transform.localPosition, targetObj.localPosition) > 2)
        {
            this.transform.localPosition = Vector3.Lerp(transform.localPosition, targetObj.localPosition, 0.1f);

            yield return 0;

        }
        this.transform.localPosition = targetObj.localPosition;

        yield return new WaitForSeconds(1f);
        this.gameObject.SetActive(false);
        this.transform.localPosition = mLocalPostion;
    }
}
