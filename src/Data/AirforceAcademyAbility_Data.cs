/// <summary>
/// An academy ability; abilities 4xx are active skills.
/// </summary>
[System.Serializable]
public class AirforceAcademyAbility_Data
{
	public int _AbilityIndex;
	public string _DescriptionIndex;
	public string _AbilityStatus;
	public float[] _StatusValue;
	public float _InceaseValue;
	public string _Unit;
	public float _EffectTime;
	public string _ConditionIndex;
	public float _ConditionValue;
	public float _CoolTime;
	public int _UnlockStage;
	public int _MaxCount;
	public int _DefaultOrder;
	public int _DefaultFame;
	public float _InceaseFameFactor;

	/// <summary>
	/// Every text field starts as "None" and every number at 0, so no field of a new row is null.
	/// </summary>
	public AirforceAcademyAbility_Data()
	{
		_AbilityIndex = 0;
		_DescriptionIndex = "None";
		_AbilityStatus = "None";
		// An empty array, not null, so copying a default row through the other constructor still
		// has an array to clone.
		_StatusValue = new float[0];
		_InceaseValue = 0f;
		_Unit = "None";
		_EffectTime = 0f;
		_ConditionIndex = "None";
		_ConditionValue = 0f;
		_CoolTime = 0f;
		_UnlockStage = 0;
		_MaxCount = 0;
		_DefaultOrder = 0;
		_DefaultFame = 0;
		_InceaseFameFactor = 0f;
	}

	/// <summary>
	/// Copies another row field by field; data must not be null.
	/// </summary>
	public AirforceAcademyAbility_Data(AirforceAcademyAbility_Data data)
	{
		_AbilityIndex = data._AbilityIndex;
		_DescriptionIndex = data._DescriptionIndex;
		_AbilityStatus = data._AbilityStatus;
		// Clone gives the copy its own array, so changing a value in either row's _StatusValue
		// leaves the other's alone; the source's array must not be null.
		_StatusValue = (float[])data._StatusValue.Clone();
		_InceaseValue = data._InceaseValue;
		_Unit = data._Unit;
		_EffectTime = data._EffectTime;
		_ConditionIndex = data._ConditionIndex;
		_ConditionValue = data._ConditionValue;
		_CoolTime = data._CoolTime;
		_UnlockStage = data._UnlockStage;
		_MaxCount = data._MaxCount;
		_DefaultOrder = data._DefaultOrder;
		_DefaultFame = data._DefaultFame;
		_InceaseFameFactor = data._InceaseFameFactor;
	}
}
