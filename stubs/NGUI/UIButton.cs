// Stands in for NGUI's UIButton. The host presses it with Click(), as a touch on it would: an
// enabled, shown button sets itself as current and runs its onClick list.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public static UIButton current;

	public Color defaultColor = Color.white;
	public bool isEnabled = true;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	public bool Click()
	{
		if (!isEnabled || !enabled || !gameObject.activeInHierarchy)
			return false;

		UICamera.hoveredObject = gameObject;
		UIButton previous = current;
		current = this;
		EventDelegate.Execute(onClick);
		current = previous;
		return true;
	}
}
