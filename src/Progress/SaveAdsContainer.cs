/// <summary>
/// This is the saved ads state; both arrays start empty, never null.
/// </summary>
[System.Serializable]
public class SaveAdsContainer
{
	public string[] a_Index = new string[0];
	public int[] a_Level = new int[0];
	public float _Timer;
}
