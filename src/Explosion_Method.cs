/*
 * Plays one pooled bomb-explosion effect at a scheduled time, then hands itself back to
 * Explosion_Pool. UseExplosion in the pool calls InitData, which on first use collects the
 * particle systems under three named children, then picks the one whose parent name matches the
 * plane's bomb effect and stores the position, ground parent and start and end times. Each Update
 * waits for the pool to finish initializing, then ExplosionControl starts the effect once the
 * start time passes. It stops the effect and calls UsedExplosion when the end time passes or the
 * camera area check fails. A _SelectedEffNum of -1 marks the instance as idle.
 */
using UnityEngine;
using System.Collections.Generic;

public class Explosion_Method : MonoBehaviour {
	public Transform _ThisT;
	private Air_Method _Air_Method;
	public List<ParticleSystem> l_ExplosionP;
	public int _Level;
	/// <summary>
	/// -1 means no effect is selected; PlayEffActiveself and ExplosionControl both treat a negative
	/// value as idle.
	/// </summary>
	public int _SelectedEffNum = -1;
	public float _StartTime, _EndTime;
	private Transform _GroundT;
	private Vector3 _ExplosionPos;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		if (!Explosion_Pool._Explosion_Pool.IsInitStatusEnd())
			return;

		ExplosionControl();
	}

	public bool PlayEffActiveself()
	{
		if (_SelectedEffNum < 0)
			return false;

		return l_ExplosionP[_SelectedEffNum].gameObject.activeSelf;
	}

	#region Data
	void ExplosionControl()
	{
		if (_SelectedEffNum < 0)
			return;

		if (_StartTime < Time.time)
		{
			// The chosen effect's activeSelf acts as the started flag, so placement, parenting,
			// Play and the bomb sound run once per use rather than every frame.
			if (!PlayEffActiveself())
			{
				_ThisT.position = _ExplosionPos;
				// Parenting to the ground transform makes the explosion travel with the ground
				// from the moment it starts.
				_ThisT.parent = _GroundT;

				l_ExplosionP[_SelectedEffNum].gameObject.SetActive(true);
				l_ExplosionP[_SelectedEffNum].Play();
				_Air_Method._PlaneAudio.PlayAudio(_Air_Method._PlaneAudio._BombAM);
			}

			// The effect ends at _EndTime, or earlier as soon as the camera area check reports the
			// transform outside.
			if (Camera_Manager._Camera_Manager.CamAreaCheck(_ThisT) == false || _EndTime < Time.time)
			{
				l_ExplosionP[_SelectedEffNum].gameObject.SetActive(false);

				// Reset to -1 before returning to the pool, so later Updates do nothing until
				// InitData selects an effect again.
				_SelectedEffNum = -1;
				this.gameObject.SetActive(false);
				Explosion_Pool._Explosion_Pool.UsedExplosion(this);
			}
		}
	}

	public void InitData(int level, Air_Method data, Transform groundT, Vector3 pos, float startTime)
	{
		// A null _ThisT marks the first call, so the particle list is filled once per instance and
		// reuse from the pool adds no duplicate entries.
		if (_ThisT == null)
		{
			_ThisT = this.transform;

			for (int i = 0, max = _ThisT.childCount; i < max; ++i)
			{
				_ThisT.GetChild(i).localPosition = Vector3.zero;

				switch (_ThisT.GetChild(i).name)
				{
					case "Eff_Bomb_Explosion_01":
						{
							// The particle system is the first child of the named child; it is
							// stopped, cleared and hidden so nothing shows until it is selected.
							l_ExplosionP.Add(_ThisT.GetChild(i).GetChild(0).GetComponent<ParticleSystem>());

							l_ExplosionP[l_ExplosionP.Count - 1].Stop();
							l_ExplosionP[l_ExplosionP.Count - 1].Clear();
							l_ExplosionP[l_ExplosionP.Count - 1].gameObject.SetActive(false);
						}
						break;
					case "Eff_Bomb_Explosion_02":
						{
							l_ExplosionP.Add(_ThisT.GetChild(i).GetChild(0).GetComponent<ParticleSystem>());

							l_ExplosionP[l_ExplosionP.Count - 1].Stop();
							l_ExplosionP[l_ExplosionP.Count - 1].Clear();
							l_ExplosionP[l_ExplosionP.Count - 1].gameObject.SetActive(false);
						}
						break;
					case "Eff_Bomb_Explosion_03":
						{
							l_ExplosionP.Add(_ThisT.GetChild(i).GetChild(0).GetComponent<ParticleSystem>());

							l_ExplosionP[l_ExplosionP.Count - 1].Stop();
							l_ExplosionP[l_ExplosionP.Count - 1].Clear();
							l_ExplosionP[l_ExplosionP.Count - 1].gameObject.SetActive(false);
						}
						break;
				}
			}
		}

		this._Level = level;
		this._Air_Method = data;
		for (int i = 0, max = l_ExplosionP.Count; i < max; ++i)
		{
			// The first particle system whose parent name equals the plane's _BombEffect is
			// selected.
			if (l_ExplosionP[i].transform.parent.name.Equals(_Air_Method._PlaneStatus._BombEffect))
			{
				_SelectedEffNum = i;
				break;
			}
		}

		_GroundT = groundT;
		_ExplosionPos = pos;
		_StartTime = startTime;
		// End time is the start time plus the particle duration minus one second; a start of 10.0
		// with a 3.0 duration ends at 12.0.
		_EndTime = _StartTime + l_ExplosionP[_SelectedEffNum].duration - 1.0f;
		this.gameObject.SetActive(true);
	}
	#endregion
}
