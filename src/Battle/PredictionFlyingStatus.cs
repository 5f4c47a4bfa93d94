using UnityEngine;

/// <summary>
/// A plane's pose some seconds ahead, assuming it keeps its speed and turn rate: it flies along a
/// circle of the current turn radius.
/// </summary>
[System.Serializable]
public class PredictionFlyingStatus
{
	// Current turn radius, positive for a right turn; 0 when flying straight.
	public float _Radius;
	// Tightest turn radius at this speed, signed by the side the plane is turning to.
	public float _ShortestRadius;
	public Vector3 _Point;
	public Vector3 _Vec;

	/// <summary>
	/// Radius is speed over turn rate in radians: 60 at 45°/s gives about 76.
	/// </summary>
	public void MathfTurnRadius(Air_Method data)
	{
		FlyingStatus fs = data._FlyingStatus;
		_Radius = fs._TurnSpeed == 0 ? 0 : fs._MoveSpeed / data.D2R(fs._TurnSpeed);
		_ShortestRadius = fs._MoveSpeed / data.D2R(fs._MaxTurnSpeed);
		if (fs._TurnSpeed < 0)
			_ShortestRadius = -_ShortestRadius;
	}

	/// <summary>
	/// After turning by θ on radius r the plane is r(1 - cos θ) to the side and r sin θ ahead;
	/// flying straight (airships and balloons always do) it moves by its velocity. Needs
	/// MathfTurnRadius first.
	/// </summary>
	public void MathfLoation(Air_Method data, float time)
	{
		Transform t = data._ThisT;
		if (_Radius == 0)
		{
			_Point = t.position + RelativeFlyingStatus.Velocity(data) * time;
			return;
		}
		float theta = data.D2R(data._FlyingStatus._TurnSpeed * time);
		_Point = t.position + t.right * (_Radius * (1 - Mathf.Cos(theta))) + t.forward * (_Radius * Mathf.Sin(theta));
	}

	/// <summary>
	/// The heading after turning at the current rate for the given time.
	/// </summary>
	public void MathfDirection(Air_Method data, float time)
	{
		Transform t = data._ThisT;
		float theta = data.D2R(data._FlyingStatus._TurnSpeed * time);
		_Vec = t.forward * Mathf.Cos(theta) + t.right * Mathf.Sin(theta);
	}
}
