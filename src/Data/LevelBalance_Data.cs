/// <summary>
/// The stages _MinStage.._MaxStage: the air raid comes on _MaxStage - 1, the boss on _MaxStage.
/// </summary>
[System.Serializable]
public class LevelBalance_Data
{
	/// <summary>
	/// Unity serializes these public fields into the SOLevelBalance_Data list, so renaming one
	/// drops its stored value from existing assets.
	/// </summary>
	public int _MinStage;
	public int _MaxStage;
	public int _WaveCount;
	public int _WaveEnemyIndex;
	public int _AceIndex;
	public int _AceRate;
	public int _LimitAceRate;
	public int _BossIndex;
	public int _BossCount;
	public int _EnemyDamageDefault;
	public int _EnemyHPDefault;
	public int _AceDamageDefault;
	public int _AceHPDefault;
	public int _BossDamageDefault;
	public int _BossHPDefault;
	public int _ZeppelinDamageDefault;
	public int _ZeppelinHPDefault;
	public float _AirWarsituation;
	public float _OrderRate;
	public int _OrderCount;
	public int _AirRewardDefault;
	public float _AirRewardFactor;
	public int _AceReward;
	public float _AceRewardFactor;
	public int _GroundRewardDefault;
	public float _GroundRewardFactor;
	public int _BossReward;

	/// <summary>
	/// Every field is left at zero, so a row created in code has zero stages, counts, health,
	/// damage and rewards until the asset fills it.
	/// </summary>
	public LevelBalance_Data()
	{
		_MinStage = 0;
		_MaxStage = 0;
		_WaveCount = 0;
		_WaveEnemyIndex = 0;
		_AceIndex = 0;
		_AceRate = 0;
		_LimitAceRate = 0;
		_BossIndex = 0;
		_BossCount = 0;
		_EnemyDamageDefault = 0;
		_EnemyHPDefault = 0;
		_AceDamageDefault = 0;
		_AceHPDefault = 0;
		_BossDamageDefault = 0;
		_BossHPDefault = 0;
		_ZeppelinDamageDefault = 0;
		_ZeppelinHPDefault = 0;
		_AirWarsituation = 0f;
		_OrderRate = 0f;
		_OrderCount = 0;
		_AirRewardDefault = 0;
		_AirRewardFactor = 0f;
		_AceReward = 0;
		_AceRewardFactor = 0f;
		_GroundRewardDefault = 0;
		_GroundRewardFactor = 0f;
		_BossReward = 0;
	}

	/// <summary>
	/// Copies field by field, and every field is an int or float, so the copy shares nothing with
	/// data and can be changed on its own. A field added to the class must also be set here and in
	/// the parameterless constructor, or copies keep the zero default. A null data throws
	/// NullReferenceException.
	/// </summary>
	public LevelBalance_Data(LevelBalance_Data data)
	{
		_MinStage = data._MinStage;
		_MaxStage = data._MaxStage;
		_WaveCount = data._WaveCount;
		_WaveEnemyIndex = data._WaveEnemyIndex;
		_AceIndex = data._AceIndex;
		_AceRate = data._AceRate;
		_LimitAceRate = data._LimitAceRate;
		_BossIndex = data._BossIndex;
		_BossCount = data._BossCount;
		_EnemyDamageDefault = data._EnemyDamageDefault;
		_EnemyHPDefault = data._EnemyHPDefault;
		_AceDamageDefault = data._AceDamageDefault;
		_AceHPDefault = data._AceHPDefault;
		_BossDamageDefault = data._BossDamageDefault;
		_BossHPDefault = data._BossHPDefault;
		_ZeppelinDamageDefault = data._ZeppelinDamageDefault;
		_ZeppelinHPDefault = data._ZeppelinHPDefault;
		_AirWarsituation = data._AirWarsituation;
		_OrderRate = data._OrderRate;
		_OrderCount = data._OrderCount;
		_AirRewardDefault = data._AirRewardDefault;
		_AirRewardFactor = data._AirRewardFactor;
		_AceReward = data._AceReward;
		_AceRewardFactor = data._AceRewardFactor;
		_GroundRewardDefault = data._GroundRewardDefault;
		_GroundRewardFactor = data._GroundRewardFactor;
		_BossReward = data._BossReward;
	}
}
