/*
 * The first Update clones _PoolCreateCount bombs from the hidden first child and publishes
 * _Bomb_Pool; before that, the static is null. UseBomb hands idle bombs to a bomber, and each
 * Bomb_Method calls UsedBomb after it has fallen to put itself back.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pool of falling bombs; l_UsedBombPool holds idle ones and l_UseBombPool holds falling ones.
/// </summary>
public class Bomb_Pool : MonoBehaviour {
	public Transform _ThisT;
	public Transform _BombT;
	public int _PoolCreateCount = 6;
	public float _DropInterval = 0.15f;
	public List<Bomb_Method> l_UseBombPool = new List<Bomb_Method>();
	public List<Bomb_Method> l_UsedBombPool = new List<Bomb_Method>();
	public static Bomb_Pool _Bomb_Pool;
	private bool _InitStatusEnd;

	public bool IsInitStatusEnd()
	{
		return _InitStatusEnd;
	}

	void InitStatus()
	{
		if (IsInitStatusEnd())
			return;

		_Bomb_Pool = this;

		_ThisT = this.transform;
		_BombT = _ThisT.GetChild(0);

		CreateBomb(_PoolCreateCount);

		_InitStatusEnd = true;
	}

	void Update () {
		InitStatus();
	}

	void CreateBomb(int count)
	{
		_BombT.gameObject.SetActive(true);
		for (int i = 0; i < count; ++i)
		{
			// Clones start 1000 units up and stay inactive until they are lent out.
			Transform _CreateT = (Transform)Instantiate(_BombT, Vector3.up * 1000.0f, Quaternion.identity);
			_CreateT.parent = _ThisT;

			l_UsedBombPool.Add(_CreateT.GetComponent<Bomb_Method>());
			_CreateT.gameObject.SetActive(false);
		}
		_BombT.gameObject.SetActive(false);
	}

	/// <summary>
	/// The bomber releases count bombs, one every _DropInterval seconds.
	/// </summary>
	public void UseBomb(Air_Method data, int count)
	{
		for (int i = 0; i < count; ++i)
		{
			if (l_UsedBombPool.Count == 0)
			{
				CreateBomb(1);
			}

			// Release times step by _DropInterval: three bombs requested at time t drop at t, t +
			// 0.15 and t + 0.30. An empty idle list grows by one bomb at a time.
			l_UsedBombPool[0].InitData(data, Time.time + i * _DropInterval);
			l_UseBombPool.Add(l_UsedBombPool[0]);
			l_UsedBombPool.RemoveAt(0);
		}
	}

	public void UsedBomb(Bomb_Method data)
	{
		data._ThisT.parent = _ThisT;

		l_UseBombPool.Remove(data);
		l_UsedBombPool.Add(data);
	}
}
