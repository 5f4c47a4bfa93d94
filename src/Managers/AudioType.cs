/// <summary>
/// Kind of a pooled sound: the two music kinds follow the music volume, effects the effect volume.
/// </summary>
public enum AudioType
{
	BGM_Air,
	BGM_Ground,
	SE_Eff,
}
