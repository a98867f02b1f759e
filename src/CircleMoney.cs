/*
 * Shows a currency amount next to an icon picked by currency type. UpdateUI sets the amount and
 * the icon at once. AddMoney raises the amount, and a coroutine then counts the shown text up to
 * the new value. GetMoneyStr picks the number of decimal places from the size of the amount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CircleMoney : MonoBehaviour
{
    public Text moneyText;
    public Image moneyImage;

    private float moneyValue;
    private int moneyType;//0金币，1钻石
    /// <summary>
    /// The amount currently shown on screen; it trails moneyValue while the count-up runs.
    /// </summary>
    private float lastMoney;

    void Start()
    {
        moneyValue = 0;
    }


    void Update()
    {

    }

    public void Clear()
    {
        moneyValue = 0;
        lastMoney = 0;
    }

    public void AddMoney(float x, int type)
    {
        // The icon is swapped only when the type changes. moneyType starts at 0, so a first add of
        // type 0 keeps whatever sprite is already set.
        if(moneyType != type)
        {
            moneyType = type;
            moneyImage.sprite = GeneralFunction.intance.moneyTextSprs[type];
        }
        lastMoney = moneyValue;
        moneyValue += x;
        StartCoroutine(IAddEffect());
    }

    public void UpdateUI(float x, int type)
    {
        moneyType = type;
        Log.printc("type", type);
        moneyImage.sprite = GeneralFunction.intance.moneyTextSprs[type];
        moneyValue = x;
        lastMoney = x;
        moneyText.text = GetMoneyStr(x);
    }

    private IEnumerator IAddEffect()
    {
        // The count-up uses ten equal steps 0.03 s apart: adding 10 to 5 gives a delta of 1 and
        // reaches 15 in about 0.3 s.
        float delta = (moneyValue - lastMoney) / 10;
        while(lastMoney < moneyValue)
        {
            lastMoney += delta;
            // Clamps so that float rounding never shows more than the target.
            lastMoney = Mathf.Min(moneyValue, lastMoney);
            moneyText.text = GetMoneyStr(lastMoney);
            yield return new WaitForSeconds(0.03f);
        }
    }

    /// <summary>
    /// Larger amounts get fewer decimals: 1234.5 gives "1235", 150.25 gives "150.3", 12.5 gives
    /// "12.50", 0.005 gives "0.005" and 5 gives "5.00".
    /// </summary>
    public static string GetMoneyStr(float gold)
    {
        if (gold > 999)
        {
            return gold.ToString("#0");
        }
        else if (gold > 99)
        {
            return gold.ToString("#0.0");
        }
        else if (gold > 9)
        {
            return gold.ToString("#0.00");
        }
        else   if(gold < 0.0099f && gold > 0)
        {
            return gold.ToString("#0.000");
        }
        else
        {
            return gold.ToString("#0.00");
        }
    }
}
