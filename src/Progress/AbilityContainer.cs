/// <summary>
/// One air force academy ability and its learnt level. The copy gets its own copy of the ability
/// row, so working values can be changed on it without touching the catalog.
/// </summary>
[System.Serializable]
public class AbilityContainer
{
	public int _SkillIndex;
	public int _SkillLevel;
	public AirforceAcademyAbility_Data _SkillData;

	public AbilityContainer()
	{
		_SkillIndex = 0;
		_SkillLevel = 0;
		_SkillData = new AirforceAcademyAbility_Data();
	}

	public AbilityContainer(AbilityContainer data)
	{
		_SkillIndex = data._SkillIndex;
		_SkillLevel = data._SkillLevel;
		_SkillData = new AirforceAcademyAbility_Data(data._SkillData);
	}
}
