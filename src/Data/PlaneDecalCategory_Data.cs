/// <summary>
/// Serializable row holding one float, _Discount, which the copy constructor duplicates.
/// </summary>
[System.Serializable]
public class PlaneDecalCategory_Data
{
	public float _Discount;

	public PlaneDecalCategory_Data()
	{
		_Discount = 0f;
	}

	public PlaneDecalCategory_Data(PlaneDecalCategory_Data data)
	{
		_Discount = data._Discount;
	}
}
