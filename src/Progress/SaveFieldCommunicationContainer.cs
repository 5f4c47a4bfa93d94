/// <summary>
/// This is the save form of FieldCommunicationContainer: the index and whether it was bought.
/// </summary>
[System.Serializable]
public class SaveFieldCommunicationContainer
{
	public int _Index;
	public bool _IsUsed;
}
