/*
 * Serializable item row with costs, an upgrade limit, a list of nested ItemStatus entries and a
 * list of variant keys. Each ItemStatus pairs a status name key with a value and an increase
 * value. The copy constructor copies deeply, so the copy can be edited without changing data.
 */
using System.Collections.Generic;

/// <summary>
/// A plane item. _Index has six digits: the first 1 fighter or 2 bomber, the second the kind
/// (1 weapon, 2 material or bombbay, 3 engine or bomb).
/// </summary>
[System.Serializable]
public class PlaneItem_Data
{
	[System.Serializable]
	public class ItemStatus
	{
		public string _StatusNameIndex;
		public float _ItemStatusValue;
		public float _IncreaseValue;

		public ItemStatus()
		{
			_StatusNameIndex = "None";
			_ItemStatusValue = 0f;
			_IncreaseValue = 0f;
		}

		public ItemStatus(ItemStatus data)
		{
			_StatusNameIndex = data._StatusNameIndex;
			_ItemStatusValue = data._ItemStatusValue;
			_IncreaseValue = data._IncreaseValue;
		}
	}

	public int _Index;
	public string _NameIndex;
	public string _EquipmentNameIndex;
	public string _ResourceIndex;
	public int _DefaultCost;
	public float _IncreaseCostFactor;
	public int _LimitUpgaradeCount;
	public List<ItemStatus> l_ItemStatus;
	public List<string> l_VariantIndex;

	public PlaneItem_Data()
	{
		_Index = 0;
		_NameIndex = "None";
		_EquipmentNameIndex = "None";
		_ResourceIndex = "None";
		_DefaultCost = 0;
		_IncreaseCostFactor = 0f;
		_LimitUpgaradeCount = 0;
		l_ItemStatus = new List<ItemStatus>();
		l_VariantIndex = new List<string>();
	}

	public PlaneItem_Data(PlaneItem_Data data)
	{
		_Index = data._Index;
		_NameIndex = data._NameIndex;
		_EquipmentNameIndex = data._EquipmentNameIndex;
		_ResourceIndex = data._ResourceIndex;
		_DefaultCost = data._DefaultCost;
		_IncreaseCostFactor = data._IncreaseCostFactor;
		_LimitUpgaradeCount = data._LimitUpgaradeCount;
		// ConvertAll runs the ItemStatus copy constructor on each entry, so the new list holds new
		// objects rather than data's; a shallow list copy would share them.
		l_ItemStatus = data.l_ItemStatus.ConvertAll(x => new ItemStatus(x));
		l_VariantIndex = new List<string>(data.l_VariantIndex);
	}
}
