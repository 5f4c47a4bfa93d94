/// <summary>
/// One medal of the catalog and its crafted level, 0 (not made) to 3.
/// </summary>
[System.Serializable]
public class MedalContainer
{
	public int _MedalIndex;
	public Medal_Data _Medal_Data;
	public int _Medal_DataLevel;

	public MedalContainer()
	{
		_MedalIndex = 0;
		_Medal_Data = new Medal_Data();
		_Medal_DataLevel = 0;
	}

	/// <summary>
	/// The bonus of this medal for its own index at its level (level 1 reads the first status
	/// value); 0 for another index or a medal not made yet.
	/// </summary>
	public float ResultMedalBonus(int index)
	{
		if (index != _MedalIndex || _Medal_DataLevel <= 0 || _Medal_Data.l_MedalStatusValue.Count == 0)
		{
			return 0f;
		}
		return _Medal_Data.l_MedalStatusValue[UnityEngine.Mathf.Clamp(_Medal_DataLevel - 1, 0, _Medal_Data.l_MedalStatusValue.Count - 1)];
	}
}
