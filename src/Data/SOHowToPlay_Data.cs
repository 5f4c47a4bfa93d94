using UnityEngine;

/// <summary>
/// Loaded by Load_Manager and never read.
/// </summary>
public class SOHowToPlay_Data : ScriptableObject
{
}
