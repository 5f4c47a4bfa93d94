using UnityEngine;

/// <summary>
/// Network time manager. The start scene waits until it exists.
/// </summary>
public class NTP_Manager : MonoBehaviour
{
    public static NTP_Manager _NTP_Manager;

    void Awake()
    {
        _NTP_Manager = this;
        DontDestroyOnLoad(gameObject);
    }
}
