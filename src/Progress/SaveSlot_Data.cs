/// <summary>
/// Save form of a plane slot: its tier row (which names the plane), health and timers.
/// </summary>
[System.Serializable]
public class SaveSlot_Data
{
	public PlaneTier_Data _CurrentTier_Data = new PlaneTier_Data();
	public int _Health;
	public float _RepairCoolTimer;
	public float _RetireTimer;
}
