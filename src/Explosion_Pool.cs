/*
 * Keeps a pool of Explosion_Method instances cloned from its first child and schedules groups of
 * them as bomb impacts along a plane's path. Setup runs lazily in Update: the first pool registers
 * itself as the static instance and clones _PoolCreateCount copies. l_UsedExplosionPool holds idle
 * instances and l_UseExplosionPool holds running ones. UseExplosion moves instances from the idle
 * list to the running list, and UsedExplosion moves them back. Each call precomputes one start
 * time and one ground point per explosion before handing them out.
 */
using UnityEngine;
using System.Collections.Generic;

public class Explosion_Pool : MonoBehaviour {
	public Transform _ThisT;
	public Transform _ExplosionT;
	public int _PoolCreateCount = 3;
	public List<Explosion_Method> l_UseExplosionPool = new List<Explosion_Method>();
	public List<Explosion_Method> l_UsedExplosionPool = new List<Explosion_Method>();
	public float _ExplosionScale = 1.0f;
	public Vector2 _RandomVerticalInterval = new Vector2();
	public Vector2 _RandomTimeInterval = new Vector2();
	public static Explosion_Pool _Explosion_Pool;
	private bool _InitStatusEnd;
	public float _WaitingTime;

	// Use this for initialization
	void Start () {
	
	}

	public bool IsInitStatusEnd()
	{
		return _InitStatusEnd;
	}

	void InitStatus()
	{
		if (IsInitStatusEnd())
			return;

		// Only the first pool to initialize becomes the static instance, tested with
		// UnityEngine.Object's implicit bool.
		if (!_Explosion_Pool)
		{
			_Explosion_Pool = this;
		}

		_ThisT = this.transform;
		_ExplosionT = _ThisT.GetChild(0);

		CreateExplosion(_PoolCreateCount);

		_InitStatusEnd = true;
	}

	// Update is called once per frame
	void Update () {
		InitStatus();
		if (!IsInitStatusEnd())
			return;
	}

	void CreateExplosion(int count)
	{
		// Each clone is added to the idle list and then deactivated, and the template is hidden
		// again, so no explosion is visible until InitData runs.
		_ExplosionT.gameObject.SetActive(true);
		for (int i = 0; i < count; ++i)
		{
			// Clones start 1000 units above the origin, parented under the pool.
			Transform _CreateT = Instantiate(_ExplosionT, Vector3.up * 1000.0f, Quaternion.identity);
			_CreateT.parent = this.transform;

			Explosion_Method _EM = _CreateT.GetComponent<Explosion_Method>();

			l_UsedExplosionPool.Add(_EM);
			_CreateT.gameObject.SetActive(false);
		}
		_ExplosionT.gameObject.SetActive(false);
	}

	public List<Explosion_Method> UseExplosion(Air_Method data, Transform groundT, int count, List<int> l_ChargeLevel)
	{
		List<Explosion_Method> l_SetGroundData = new List<Explosion_Method>();
		List<float> l_Timing = ExplosionTimingSetting(count);
		List<Vector3> l_Point = ExplosionPointSetting(data._ThisT.position, count);
		for (int i = 0; i < count; ++i)
		{
			// Explosions pair up on a charge level: i = 0 and 1 read entry 0, i = 2 and 3 read
			// entry 1, and a level of 0 skips both. With count 5 and levels [2,0,1], explosions 0
			// and 1 get level 2, 2 and 3 are skipped, and 4 gets level 1.
			int _Level = l_ChargeLevel[i / 2];
			if (_Level == 0)
				continue;

			// The pool grows by one when empty, so a request is never limited by the pool's
			// current size.
			if (l_UsedExplosionPool.Count == 0)
			{
				CreateExplosion(1);
			}

			// Only even-indexed explosions go into the returned list, giving one entry per charge
			// pair.
			if (i % 2 == 0)
			{
				l_SetGroundData.Add(l_UsedExplosionPool[0]);
			}
			l_UsedExplosionPool[0].InitData(_Level, data, groundT, l_Point[i], l_Timing[i]);
			l_UseExplosionPool.Add(l_UsedExplosionPool[0]);
			l_UsedExplosionPool.RemoveAt(0);
		}
		return l_SetGroundData;
	}

	List<Vector3> ExplosionPointSetting(Vector3 planePos, int count)
	{
		List<Vector3> l_MultipleVector = new List<Vector3>();
		for (int i = 0; i < count; ++i)
		{
			Vector3 _MultipleVector = planePos;
			// The plane x is scaled by 6 and z pushed 600 ahead, then jittered ±300 sideways. Each
			// later point moves further along z by scroll speed × i × 3. A downward ray of up to
			// 65536 units snaps the point to 100 above the hit; on a miss the computed point is
			// kept.
			_MultipleVector.x *= 6;
			_MultipleVector.z += 600;
			_MultipleVector += Vector3.right * Random.Range(-300.0f, 300.0f);
			_MultipleVector += Vector3.forward * Game_Manager._Game_Manager.GetScrollSpeed() * i * 3.0f;

			RaycastHit _Hit = new RaycastHit();
			if (Physics.Raycast(_MultipleVector, Vector3.down, out _Hit, 65536.0f))
			{
				_MultipleVector = _Hit.point + Vector3.up * 100.0f;
			}

			l_MultipleVector.Add(_MultipleVector);
		}

		return l_MultipleVector;
	}

	List<float> ExplosionTimingSetting(int count)
	{
		List<float> l_MultipleTime = new List<float>();
		for (int i = 0; i < count; ++i)
		{
			// Start time is now + _WaitingTime + a random interval + 0.3·i; at Time 20, wait 1,
			// random 0.5 and i = 2, the start is 22.1.
			float _InterValTime = Random.Range(_RandomTimeInterval.x, _RandomTimeInterval.y);
			_InterValTime += Time.time + _WaitingTime + i * 0.3f;

			l_MultipleTime.Add(_InterValTime);
		}

		return l_MultipleTime;
	}

	public void UsedExplosion(Explosion_Method data)
	{
		// Reparenting back under the pool undoes the ground parent set when the effect started.
		data._ThisT.parent = _ThisT;

		l_UseExplosionPool.Remove(data);
		l_UsedExplosionPool.Add(data);
	}
}
