/// <summary>
/// An _Index and _CostOrder pair, both 0 by default, copied from another row by the second
/// constructor.
/// </summary>
[System.Serializable]
public class FieldCommunication_Data
{
	public int _Index;
	public int _CostOrder;

	public FieldCommunication_Data()
	{
		_Index = 0;
		_CostOrder = 0;
	}

	public FieldCommunication_Data(FieldCommunication_Data data)
	{
		_Index = data._Index;
		_CostOrder = data._CostOrder;
	}
}
