/*
 * This is the save form of ItemContainer: the item index and level, plus the variant index and
 * level lists without the variant rows.
 */
using System.Collections.Generic;

[System.Serializable]
public class SaveItemContainer
{
	public int _PlaneItem_DataIndex;
	public int _PlaneItem_DataLevel;
	public List<string> l_PlaneItemVariant_DataIndex = new List<string>();
	public List<int> l_PlaneItemVariant_DataLevel = new List<int>();
}
