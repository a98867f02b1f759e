/*
 * Decides per-level rewards and splits amounts into coin values from hard-coded tables, using the
 * player's cash from the SDK singleton divided by a per-currency factor. GetLevelReward compares
 * that converted cash with the level's row of Reward2Ratio to choose a reward type and amount.
 * GetSplitGold breaks a value into indices of Type2Value, and the currency helpers map the SDK's
 * currency symbol to an index or divisor.
 */
using System.Collections.Generic;
using UnityEngine;

public class RewardCtrl
{
	/// <summary>
	/// Rows are indexed by level minus one, so only levels 1 to 50 are valid. Column 0 is the
	/// reward amount, column 1 the threshold for remaining gold minus 3.85, and column 2 the cash
	/// limit below which a new level pays out.
	/// </summary>
	public static float[,] Reward2Ratio = new float[,] {
		// 奖励   免费 不能免费
		{ 0.3f, 0.3f, 0.3f }, //1
		{ 0.1f, 0.4f, 0.4f }, //2
		{ 0.1f, 0.5f, 0.5f }, //3
		{ 0.1f, 0.6f, 0.6f }, //4
		{ 0.5f, 1.1f, 1.1f }, //5
		{ 0.1f, 1.2f, 1.4f }, //6
		{ 0.1f, 1.3f, 1.5f }, //7
		{ 0.1f, 1.4f, 1.8f }, //8
		{ 0.1f, 1.5f, 1.9f }, //9
		{ 0.3f, 1.8f, 2.6f }, //10
		{ 0.1f, 1.9f, 2.9f }, //11
		{ 0.05f, 1.95f, 2.95f }, //12
		{ 0.1f, 2.05f, 3.05f }, //13
		{ 0.05f, 2.1f, 3.1f }, //14
		{ 0.2f, 2.3f, 3.3f }, //15
		{ 0.08f, 2.38f, 4.38f }, //16
		{ 0.05f, 2.43f, 4.43f }, //17
		{ 0.05f, 2.48f, 4.48f }, //18
		{ 0.03f, 2.51f, 4.51f }, //19
		{ 0.15f, 2.66f, 5.66f }, //20
		{ 0.08f, 2.74f, 5.74f }, //21
		{ 0.05f, 2.79f, 5.79f }, //22
		{ 0.03f, 2.82f, 5.82f }, //23
		{ 0.05f, 2.87f, 5.87f }, //24
		{ 0.1f, 2.97f, 5.97f }, //25
		{ 0.05f, 3.02f, 6.02f }, //26
		{ 0.03f, 3.05f, 6.05f }, //27
		{ 0.02f, 3.07f, 6.07f }, //28
		{ 0.02f, 3.09f, 6.09f }, //29
		{ 0.05f, 3.14f, 6.14f }, //30
		{ 0.01f, 3.15f, 6.15f }, //31
		{ 0.02f, 3.17f, 6.17f }, //32
		{ 0.03f, 3.2f, 6.2f }, //33
		{ 0.02f, 3.22f, 6.22f }, //34
		{ 0.1f, 3.32f, 7.32f }, //35
		{ 0.01f, 3.33f, 7.33f }, //36
		{ 0.03f, 3.36f, 7.36f }, //37
		{ 0.02f, 3.38f, 7.38f }, //38
		{ 0.01f, 3.39f, 7.39f }, //39
		{ 0.1f, 3.49f, 7.49f }, //40
		{ 0.02f, 3.51f, 7.51f }, //41
		{ 0.03f, 3.54f, 7.54f }, //42
		{ 0.02f, 3.56f, 7.56f }, //43
		{ 0.01f, 3.57f, 7.57f }, //44
		{ 0.1f, 3.67f, 7.67f }, //45
		{ 0.01f, 3.68f, 7.68f }, //46
		{ 0.02f, 3.7f, 7.7f }, //47
		{ 0.03f, 3.73f, 7.73f }, //48
		{ 0.02f, 3.75f, 7.75f }, //49
		{ 0.1f, 3.85f, 7.85f } //50
	};
	/// <summary>
	/// Kept in descending order so the first-match scans in GetSplitGold pick the largest value
	/// that fits.
	/// </summary>
	public static float[] Type2Value = new float[] { 0.5f, 0.3f, 0.2f, 0.1f, 0.05f, 0.02f, 0.01f };
	public static int[] Type2Seq = new int[] { 755, 757, 759, 761, 763, 765, 767, 769, 771, 773 };

	static float[] Lv2Ratio = new float[] { 0.12f, 0.08f, 0.12f, 0.08f, 0.6f };
	static float[] First2Value = new float[] { 0.5f, 0.1f, 0.1f, 0.1f, 0.4f };
	static Dictionary<string, int> ib;

	public static float GetRestGold()
	{
		return 8 - GetMyMoneyUS();
	}
	/// <summary>
	/// 1广告，2免费
	/// </summary>
	/// <param name="lv"></param>
	/// <param name="rewardType"></param>
	/// <returns></returns>
	public static float GetLevelReward(int lv, out int rewardType)
	{
		int maxLevel = PlayerPrefs.GetInt("MaxLevel", 0);
		float result = 0;
		// For example, at level 5 with MaxLevel 3 and converted cash 0.5, which is below 1.1, the
		// result is 0.5 with type 1; every other path returns 0.
		float needLocalGold = Reward2Ratio[lv - 1, 2];
		Log.printc("reward", lv, maxLevel, GetMyMoneyUS(), needLocalGold);
		if (lv > maxLevel && GetMyMoneyUS() < needLocalGold)
		{
			result = Reward2Ratio[lv - 1, 0];
			rewardType = 1;
		}
		else
		{
			float restGold = GetRestGold();
			float freeThreshold = Reward2Ratio[lv - 1, 1];
			// With cash 3, restGold is 5 and 5 - 3.85 = 1.15 exceeds level 5's threshold of 1.1,
			// giving type 2; with cash 3.1 the result is type 3.
			if (restGold - 3.85f <= freeThreshold)
			{
				rewardType = 3;
			}
			else
			{
				rewardType = 2;
			}
		}
		return result;
	}

	public static List<int> GetSplitGold(float value, int amount)
	{
		List<float> values = new List<float>();
		List<int> types = new List<int>();
		// Each piece after the first gets the largest value not above the average, or the smallest
		// value if none fits; the first piece takes the largest value fitting what remains.
		float every = value / amount;
		int everyType = Type2Value.Length - 1;
		for (int i = 0; i < Type2Value.Length; i++)
		{
			if (every >= Type2Value[i])
			{
				everyType = i;
				break;
			}
		}

		// For example, value 1.0 in 3 pieces averages 0.333, so each piece is 0.3; the first gets
		// 1.0 - 0.6 = 0.4, also rounded down to 0.3, giving types [1, 1, 1] that total 0.9.
		float first = value - (amount - 1) * Type2Value[everyType];
		int firstType = Type2Value.Length - 1;
		for (int i = 0; i < Type2Value.Length; i++)
		{
			if (first >= Type2Value[i])
			{
				firstType = i;
				break;
			}
		}
		values.Add(Type2Value[firstType]);
		types.Add(firstType);
		string splitText = string.Empty;
		splitText += Type2Value[firstType].ToString() + "/";
		for (int i = 0; i < amount - 1; i++)
		{
			values.Add(Type2Value[everyType]);
			types.Add(everyType);
			splitText += Type2Value[everyType].ToString() + "/";
		}

		Log.printc("GetGold = ", splitText);
		Log.printc("TotalGold = ", Type2Value[firstType] + (amount - 1) * Type2Value[everyType]);
		return types;
	}
	/// <summary>
	/// 0美金/1欧元/2巴西/3印度
	/// </summary>
	/// <returns></returns>
	public static int GetMoneyType()
	{
		return GetMoneyType(LuckyDogSDK.Instance.GetCurrencyFlag());
	}

	/// <summary>
	/// Symbols other than R$, € and ₹ fall through to 0, the index of factor 1 in MoneyType2K.
	/// </summary>
	public static int GetMoneyType(string currency)
	{
		switch (currency)
		{
			case "R$":
				return 2;
			case "€":
				return 1;
			case "₹":
				return 3;
			default:
				return 0;
		}
	}

	public static float GetLocalMoney(float x, int moneyType)
	{
		return x * MoneyType2K[moneyType];
	}

	public static float GetMyMoneyUS()
	{
		float cash = LuckyDogSDK.Instance.GetCash();
		int moneyType = GetMoneyType();
		float k = MoneyType2K[moneyType];
		// Type 0 also covers every unlisted currency, so its divisor comes from GetMoneyK instead;
		// for example, flag "¥" with cash 68.7 gives 68.7 / 6.87 = 10.
		if (moneyType == 0)
		{
			k = GetMoneyK();
		}
		return cash / k;
	}

	public static string GetMoneyFlag(string currency)
	{
		switch (currency)
		{
			case "R$":
				return "R$";
			case "€":
				return "€";
			case "₹":
				return "₹";
			default:
				return "$";
		}
	}

	public static string GetMoneyFlag()
	{
		switch (LuckyDogSDK.Instance.GetCurrencyFlag())
		{
			case "R$":
				return "R$";
			case "€":
				return "€";
			case "₹":
				return "₹";
			default:
				return "$";
		}
	}

    public static float GetMoneyK()
    {
		switch (LuckyDogSDK.Instance.GetCurrencyFlag())
        {
			case "¥": return 6.87f;
			case "NT": return 31.06f;
			case "€": return 0.89f;
			case "R$": return 3.76f;
			case "Rp": return 13950f;
			case "₫": return 23315f;
			case "฿": return 30.85f;
			case "₽": return 62.96f;
			case "RM": return 4.11f;
			case "Rs": return 159.4f;
			case "₹": return 68.72f;
			case "£": return 0.8f;
			case "₩": return 1175.03f;
			case "DA": return 119.08f;
			case "IQD": return 1190f;
			case "MAD": return 9.54f;
			case "SAR": return 3.75f;
			case "YER": return 249.5f;
			case "S": return 571f;
			case "DT": return 2.88f;
			case "JD": return 0.71f;
			case "AED": return 3.67f;
			default: return 1f;
		}
    }

	/// <summary>
	/// Indexed by the result of GetMoneyType; the entries for €, R$ and ₹ equal their factors in
	/// GetMoneyK.
	/// </summary>
	static float[] MoneyType2K = new float[] {
		1, 0.89f, 3.76f, 68.72f
	};
}
