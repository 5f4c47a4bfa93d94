/// <summary>
/// This is the save form of an academy ability: its skill index and level.
/// </summary>
[System.Serializable]
public class SaveAbilityContainer
{
	public int _SkillIndex;
	public int _SkillLevel;
}
