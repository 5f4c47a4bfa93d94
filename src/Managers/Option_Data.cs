using UnityEngine;

/// <summary>
/// The player's options: interface language and the music and effect volumes (0 to 1).
/// </summary>
[System.Serializable]
public class Option_Data
{
	public SystemLanguage _Language = SystemLanguage.English;
	public float _BGMVolume = 1.0f;
	public float _SEVolume = 1.0f;
}
