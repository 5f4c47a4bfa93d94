using System.Globalization;

/// <summary>
/// One currency balance (orders, budget, fame, quest or policy points). Spending more than the
/// balance is refused and takes nothing.
/// </summary>
[System.Serializable]
public class Money_Data
{
	public long _Money;

	public Money_Data()
	{
		_Money = 0;
	}

	public void Plus(int value)
	{
		_Money += value;
	}

	public bool Minus(int value)
	{
		if (!PurchaseCheck(value))
		{
			return false;
		}
		_Money -= value;
		return true;
	}

	public bool PurchaseCheck(int cost)
	{
		return _Money >= cost;
	}

	/// <summary>
	/// The balance with thousands separators, e.g. 1234567 gives "1,234,567".
	/// </summary>
	public string ConvertText()
	{
		return ConvertText(_Money);
	}

	public string ConvertText(long value)
	{
		return value.ToString("N0", CultureInfo.InvariantCulture);
	}
}
