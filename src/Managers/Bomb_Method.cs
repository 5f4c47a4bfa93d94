using UnityEngine;

/// <summary>
/// One pooled bomb: it rides under its bomber until its release time, then falls for _FallTime
/// seconds and returns itself to Bomb_Pool.
/// </summary>
public class Bomb_Method : MonoBehaviour {
	public Transform _ThisT;
	public float _FallTime = 3.0f;
	public float _Gravity = 100.0f;
	private Air_Method _Air_Method;
	private float _StartTime;
	private Vector3 _Velocity;
	private bool _IsDrop;

	void Update () {
		if (_Air_Method == null)
			return;

		if (!_IsDrop)
		{
			_ThisT.position = _Air_Method._ThisT.position;
			_ThisT.rotation = _Air_Method._ThisT.rotation;
			if (_StartTime > Time.time)
				return;
			_IsDrop = true;
			_Velocity = Vector3.zero;
		}

		_Velocity += Vector3.down * _Gravity * Time.deltaTime;
		_ThisT.position += _Velocity * Time.deltaTime;

		if (_StartTime + _FallTime < Time.time)
		{
			_Air_Method = null;
			gameObject.SetActive(false);
			Bomb_Pool._Bomb_Pool.UsedBomb(this);
		}
	}

	public void InitData(Air_Method data, float startTime)
	{
		if (_ThisT == null)
		{
			_ThisT = transform;
		}
		gameObject.SetActive(true);
		_Air_Method = data;
		_StartTime = startTime;
		_IsDrop = false;
		_ThisT.position = data._ThisT.position;
	}
}
