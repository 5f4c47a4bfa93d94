/// <summary>
/// One field communication of the catalog and whether its lasting effect has been bought.
/// </summary>
[System.Serializable]
public class FieldCommunicationContainer
{
	public int _Index;
	public FieldCommunication_Data _FieldCommunication_Data;
	public bool _IsUsed;

	public FieldCommunicationContainer()
	{
		_Index = 0;
		_FieldCommunication_Data = new FieldCommunication_Data();
		_IsUsed = false;
	}
}
