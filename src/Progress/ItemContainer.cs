using System.Collections.Generic;

/// <summary>
/// One plane item of the catalog with its upgrade level, and its variants in three parallel
/// lists (variant index, row and level share a position).
/// </summary>
[System.Serializable]
public class ItemContainer
{
	public PlaneItem_Data _PlaneItem_Data;
	public int _PlaneItem_DataIndex;
	public int _PlaneItem_DataLevel;
	public List<PlaneItemVariant_Data> l_PlaneItemVariant_Data;
	public List<string> l_PlaneItemVariant_DataIndex;
	public List<int> l_PlaneItemVariant_DataLevel;

	public ItemContainer()
	{
		_PlaneItem_Data = new PlaneItem_Data();
		_PlaneItem_DataIndex = 0;
		_PlaneItem_DataLevel = 0;
		l_PlaneItemVariant_Data = new List<PlaneItemVariant_Data>();
		l_PlaneItemVariant_DataIndex = new List<string>();
		l_PlaneItemVariant_DataLevel = new List<int>();
	}
}
