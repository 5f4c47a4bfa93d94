// Stands in for NGUI's NGUITools: the helper that switches a widget's object on or off.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}
}
