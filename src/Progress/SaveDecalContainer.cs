/// <summary>
/// This is the save form of DecalContainer: the decal index and ownership, without its catalog row.
/// </summary>
[System.Serializable]
public class SaveDecalContainer
{
	public int _PlaneDecalIndex;
	public bool _IsGet;
}
