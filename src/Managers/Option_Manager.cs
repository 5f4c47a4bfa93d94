using UnityEngine;

/// <summary>
/// Holds the player's options for the other scripts; ready from Awake.
/// </summary>
public class Option_Manager : MonoBehaviour
{
	public static Option_Manager _Option_Manager;

	public Option_Data _Option_Data = new Option_Data();

	void Awake()
	{
		_Option_Manager = this;
	}
}
