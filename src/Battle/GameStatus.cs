/// <summary>
/// Battle phase: waiting between waves, an air fight, the boss event, or the bombing run.
/// </summary>
public enum GameStatus
{
	S_Wate,
	S_Fight,
	S_Event,
	S_Attack
}
