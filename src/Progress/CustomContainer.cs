/// <summary>
/// The chosen custom bomber, fighter, bullet and contrail (0 for none) and the elite bonus each
/// custom plane carries: a PlaneCustomStatus_Data index and its rolled value, per legion (0
/// bomber, 1 fighter).
/// </summary>
[System.Serializable]
public class CustomContainer
{
	public int _SelectedBomberCustomIndex;
	public int _SelectedFighterCustomIndex;
	public int _SelectedBulletCustomIndex;
	public int _SelectedContrailCustomIndex;
	public int[] a_EliteBonusIndex;
	public int[] a_EliteBonus;

	public CustomContainer()
	{
		a_EliteBonusIndex = new int[2];
		a_EliteBonus = new int[2];
	}

	public CustomContainer(CustomContainer data)
	{
		_SelectedBomberCustomIndex = data._SelectedBomberCustomIndex;
		_SelectedFighterCustomIndex = data._SelectedFighterCustomIndex;
		_SelectedBulletCustomIndex = data._SelectedBulletCustomIndex;
		_SelectedContrailCustomIndex = data._SelectedContrailCustomIndex;
		a_EliteBonusIndex = (int[])data.a_EliteBonusIndex.Clone();
		a_EliteBonus = (int[])data.a_EliteBonus.Clone();
	}

	/// <summary>
	/// The elite bonus index of the legion's custom plane; 0 for other legions or no custom.
	/// </summary>
	public int GetCustomEliteBonusIndex(int legionListNum)
	{
		if (legionListNum == 0 && _SelectedBomberCustomIndex != 0)
		{
			return a_EliteBonusIndex[0];
		}
		if (legionListNum == 1 && _SelectedFighterCustomIndex != 0)
		{
			return a_EliteBonusIndex[1];
		}
		return 0;
	}

	public int GetCustomEliteBonus(int legionListNum)
	{
		if (GetCustomEliteBonusIndex(legionListNum) == 0)
		{
			return 0;
		}
		return a_EliteBonus[legionListNum];
	}

	/// <summary>
	/// The name of the elite bonus (e.g. "CUSTOM_Repair"), or "None".
	/// </summary>
	public string GetCustomEliteBonusStatusIndex(int legionListNum)
	{
		int index = GetCustomEliteBonusIndex(legionListNum);
		if (index == 0)
		{
			return "None";
		}
		return Load_Manager._Load_Manager.SetPlaneCustomStatusData(index)._NameIndex;
	}
}
