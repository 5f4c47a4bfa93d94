/// <summary>
/// Serializable row with an index, a resource key that defaults to "None", and a default order
/// count.
/// </summary>
[System.Serializable]
public class PlaneDecal_Data
{
	public int _Index;
	public string _ResourceIndex;
	public int _DefaultOrders;

	public PlaneDecal_Data()
	{
		_Index = 0;
		_ResourceIndex = "None";
		_DefaultOrders = 0;
	}

	public PlaneDecal_Data(PlaneDecal_Data data)
	{
		_Index = data._Index;
		_ResourceIndex = data._ResourceIndex;
		_DefaultOrders = data._DefaultOrders;
	}
}
