/// <summary>
/// One camouflage decal of the catalog and whether it is owned.
/// </summary>
[System.Serializable]
public class DecalContainer
{
	public int _PlaneDecalIndex;
	public PlaneDecal_Data _PlaneDecal_Data;
	public bool _IsGet;

	public DecalContainer()
	{
		_PlaneDecalIndex = 0;
		_PlaneDecal_Data = new PlaneDecal_Data();
		_IsGet = false;
	}
}
