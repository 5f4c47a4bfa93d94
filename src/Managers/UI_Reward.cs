using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pool of reward coin bursts (MoneyCollet) on the interface; l_UsedMoneyCollet holds idle ones and
/// l_UseMoneyCollet holds flying ones. A budget burst flies to _BudgetTargetT, an order burst to
/// _OrderTargetT, and MoneyCollet hands itself back through UsedEffect.
/// </summary>
public class UI_Reward : MonoBehaviour
{
	public static UI_Reward _UI_Reward;

	public Transform _ThisT;
	public Transform _MoneyColletT;
	public Transform _BudgetTargetT;
	public Transform _OrderTargetT;
	public int _PoolCreateCount = 3;
	public float _NormalTimeInterval = 0.5f;
	public float _WaitTimeInterval = 1.5f;
	public List<MoneyCollet> l_UseMoneyCollet = new List<MoneyCollet>();
	public List<MoneyCollet> l_UsedMoneyCollet = new List<MoneyCollet>();

	private bool _InitStatusEnd;

	public bool IsInitStatusEnd()
	{
		return _InitStatusEnd;
	}

	void InitStatus()
	{
		if (IsInitStatusEnd()) return;

		_UI_Reward = this;
		_ThisT = transform;
		_MoneyColletT = _ThisT.GetChild(0);

		CreateEffect(_PoolCreateCount);

		_InitStatusEnd = true;
	}

	void Update()
	{
		InitStatus();
	}

	void CreateEffect(int count)
	{
		_MoneyColletT.gameObject.SetActive(true);
		for (int i = 0; i < count; ++i)
		{
			Transform _CreateT = (Transform)Instantiate(_MoneyColletT, _ThisT.position, Quaternion.identity);
			_CreateT.parent = _ThisT;

			l_UsedMoneyCollet.Add(_CreateT.GetComponent<MoneyCollet>());
			_CreateT.gameObject.SetActive(false);
		}
		_MoneyColletT.gameObject.SetActive(false);
	}

	/// <summary>
	/// A burst where a world object is seen on screen: its viewport point placed on the interface
	/// root, whose local units are screen pixels from the centre.
	/// </summary>
	Vector3 ScreenPoint(Transform targetT)
	{
		Vector3 viewPoint = Camera.main.WorldToViewportPoint(targetT.position);
		return _ThisT.parent.TransformPoint(new Vector3((viewPoint.x - 0.5f) * Screen.width, (viewPoint.y - 0.5f) * Screen.height, 0));
	}

	void UseEffect(CostType costType, Vector3 pos, float timeInterval)
	{
		// A burst handed back stays shown for its last second; only a hidden one is used again.
		MoneyCollet _MC = l_UsedMoneyCollet.Find(m => !m.gameObject.activeSelf);
		if (_MC == null)
		{
			CreateEffect(1);
			_MC = l_UsedMoneyCollet[l_UsedMoneyCollet.Count - 1];
		}
		l_UsedMoneyCollet.Remove(_MC);
		l_UseMoneyCollet.Add(_MC);

		_MC.transform.position = pos;
		_MC.Target = costType == CostType.Order ? _OrderTargetT : _BudgetTargetT;
		_MC.TimeInterval = timeInterval;
		_MC.InitData(costType);
	}

	/// <summary>
	/// isTime makes the coins wait the longer _WaitTimeInterval before they are drawn in.
	/// </summary>
	public void NormalBudgetRewardEffect(Transform targetT, bool isTime)
	{
		UseEffect(CostType.Budget, ScreenPoint(targetT), isTime ? _WaitTimeInterval : _NormalTimeInterval);
	}

	public void NormalOrderRewardEffect(Transform targetT, bool isTime)
	{
		UseEffect(CostType.Order, ScreenPoint(targetT), isTime ? _WaitTimeInterval : _NormalTimeInterval);
	}

	/// <summary>
	/// A budget burst on an interface object, waiting _WaitTimeInterval.
	/// </summary>
	public void WaitTimeRewardEffect(Transform targetT)
	{
		UseEffect(CostType.Budget, targetT.position, _WaitTimeInterval);
	}

	public void UsedEffect(CostType costType, MoneyCollet data)
	{
		l_UseMoneyCollet.Remove(data);
		l_UsedMoneyCollet.Add(data);
	}
}
