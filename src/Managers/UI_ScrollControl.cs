using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The content of a vertical scroll frame: its first child is the cell template, cells are copied
/// from it one under another, _CellHeight apart, and the content moves to bring a cell into view.
/// </summary>
public class UI_ScrollControl : MonoBehaviour
{
	public enum ScrollSortMode
	{
		Top,
	}

	public Transform _ThisT;
	public Transform _CellT;
	public float _CellHeight = 100.0f;
	public Vector3 _OriginPos;
	public List<Transform> l_ChildList = new List<Transform>();

	public void SetSetting()
	{
		_ThisT = transform;
		_CellT = _ThisT.GetChild(0);
		_OriginPos = _ThisT.localPosition;
		_CellT.gameObject.SetActive(false);
	}

	public Transform AddChildList()
	{
		_CellT.gameObject.SetActive(true);
		Transform _CreateT = (Transform)Instantiate(_CellT, _ThisT.position, _ThisT.rotation);
		_CellT.gameObject.SetActive(false);

		_CreateT.name = _CellT.name;
		_CreateT.parent = _ThisT;
		_CreateT.localPosition = _CellT.localPosition + Vector3.down * _CellHeight * l_ChildList.Count;
		l_ChildList.Add(_CreateT);
		return _CreateT;
	}

	public void ClearChildList()
	{
		for (int i = 0; i < l_ChildList.Count; i++)
		{
			Destroy(l_ChildList[i].gameObject);
		}
		l_ChildList.Clear();
	}

	/// <summary>
	/// Top puts the cell at the top of the frame, where the first cell sits unscrolled.
	/// </summary>
	public void SetSlotScroll(int num, ScrollSortMode mode)
	{
		switch (mode)
		{
			case ScrollSortMode.Top:
				_ThisT.localPosition = _OriginPos + Vector3.up * _CellHeight * num;
				break;
		}
	}
}
