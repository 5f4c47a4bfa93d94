/// <summary>
/// This is the save form of MedalContainer: the medal index and its crafted level.
/// </summary>
[System.Serializable]
public class SaveMedalContainer
{
	public int _MedalIndex;
	public int _Medal_DataLevel;
}
