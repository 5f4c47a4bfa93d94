using UnityEngine;

/// <summary>
/// Loaded by Load_Manager and never read.
/// </summary>
public class SOHistoricalModeLevel_Data : ScriptableObject
{
}
