using UnityEngine;

/// <summary>
/// A button of the interface screens built on NGUI buttons: its UIButton parts, the localised
/// label on it, and an active flag for the category buttons, of which one per row is active and
/// shows the information panel of its own name.
/// </summary>
public class UI_CustomButton : MonoBehaviour
{
	public Transform _ThisT;
	public UIButton[] _UIButton;
	public Localization_Method _NameLM;
	public bool _IsActive;

	/// <summary>
	/// Reads the button's parts; every member that uses them reads them first when they were not
	/// read on this object.
	/// </summary>
	public void SetStatus()
	{
		_ThisT = transform;
		_UIButton = GetComponentsInChildren<UIButton>();
		Localization_Method[] a_LM = GetComponentsInChildren<Localization_Method>();
		_NameLM = a_LM.Length > 0 ? a_LM[0] : null;
	}

	void StatusCheck()
	{
		if (_ThisT != transform)
		{
			SetStatus();
		}
	}

	public void Active()
	{
		StatusCheck();
		_IsActive = true;
	}

	public bool ActiveCheck()
	{
		return _IsActive;
	}

	/// <summary>
	/// The other category buttons in the same row lose their active flag.
	/// </summary>
	public void CategoryButtonChange()
	{
		StatusCheck();
		for (int i = 0; i < _ThisT.parent.childCount; i++)
		{
			UI_CustomButton button = _ThisT.parent.GetChild(i).GetComponent<UI_CustomButton>();
			if (button != null && button != this)
			{
				button._IsActive = false;
			}
		}
	}

	/// <summary>
	/// Shows the information frame's child named as this button and hides the others.
	/// </summary>
	public void CategoryInfoChange(Transform infoFrameT)
	{
		StatusCheck();
		for (int i = 0; i < infoFrameT.childCount; i++)
		{
			NGUITools.SetActive(infoFrameT.GetChild(i).gameObject, infoFrameT.GetChild(i).name.Equals(_ThisT.name));
		}
	}

	public void SetActiveGameObject(bool isActive)
	{
		NGUITools.SetActive(gameObject, isActive);
	}

	public void SetAllColor(Color color)
	{
		StatusCheck();
		for (int i = 0; i < _UIButton.Length; i++)
		{
			_UIButton[i].defaultColor = color;
			UIWidget widget = _UIButton[i].GetComponent<UIWidget>();
			if (widget != null)
			{
				widget.color = color;
			}
		}
	}

	/// <summary>
	/// A button that is not possible takes no press.
	/// </summary>
	public void SetPossibleButton(bool isPossible)
	{
		StatusCheck();
		for (int i = 0; i < _UIButton.Length; i++)
		{
			_UIButton[i].isEnabled = isPossible;
		}
	}

	/// <summary>
	/// The label shows the key's text with value in place of its value mark.
	/// </summary>
	public void TextChange(string key, string value)
	{
		StatusCheck();
		_NameLM.SetKey(key, value);
	}
}
