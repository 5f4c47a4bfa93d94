using UnityEngine;

/// <summary>
/// Loaded by Load_Manager and never read.
/// </summary>
public class SOToolTip_Data : ScriptableObject
{
}
