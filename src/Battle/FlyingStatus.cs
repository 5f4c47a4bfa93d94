using UnityEngine;

/// <summary>
/// Flight state of one plane. Forces are per unit of mass: lift is _Const_CPAH_Per_M × speed²
/// (lift coefficient, air density, wing area and ½ over mass), set so that at the plane's slowest
/// speed lift just balances gravity. Air_Method recomputes the limits each frame from the bank.
/// </summary>
[System.Serializable]
public class FlyingStatus
{
	public float _Const_CPAH_Per_M;
	// Lift at the slowest and the fastest speed in level flight, and the same band for the
	// current bank.
	public float[] _StandardForce = new float[2];
	public float[] _OptimizedForce = new float[2];
	public float _NowForce;
	public float _LiftRatio;
	public float _OutputOfPower;

	public float _MoveSpeed;
	public float _MinMoveSpeed;
	public float _MaxMoveSpeed;
	public float _MoveAccel;
	public float _MoveBreak;
	public float _OptimizedSpeedOfTurn;

	// Turn rates in degrees per second, positive to the right.
	public float _TurnSpeed;
	public float _MinTurnSpeed;
	public float _MaxTurnSpeed;
	public float _TurnAccel;
	public float _CorrectionTurnSpeed;

	public float _RollAngle;
	public float _MaxRollAngle;
	public Vector3 _FlyVec = Vector3.forward;

	public FlyingStatus(PlaneStatus data)
	{
		float gravityAcceleration = 9.8f;
		_MinMoveSpeed = data._MinMoveSpeed;
		_MaxMoveSpeed = data._MaxMoveSpeed;
		_Const_CPAH_Per_M = gravityAcceleration / (_MinMoveSpeed * _MinMoveSpeed);
		_StandardForce[0] = _Const_CPAH_Per_M * _MinMoveSpeed * _MinMoveSpeed;
		_StandardForce[1] = _Const_CPAH_Per_M * _MaxMoveSpeed * _MaxMoveSpeed;
		_OptimizedForce[0] = _StandardForce[0];
		_OptimizedForce[1] = _StandardForce[1];
		_LiftRatio = 1;

		// Corner speed: the slowest speed whose lift reaches the G tolerance, the best turning
		// speed. For example, a 30 stall speed at 4 G gives 60.
		_OptimizedSpeedOfTurn = Mathf.Clamp(_MinMoveSpeed * Mathf.Sqrt(data._GF_Regist), _MinMoveSpeed, _MaxMoveSpeed);

		// The plane starts halfway through its speed band.
		_MoveSpeed = (_MinMoveSpeed + _MaxMoveSpeed) * 0.5f;
		_NowForce = _Const_CPAH_Per_M * _MoveSpeed * _MoveSpeed;
		_MoveAccel = _OptimizedForce[1] - _NowForce;
		_MoveBreak = _NowForce - _OptimizedForce[0];
		_OutputOfPower = Mathf.InverseLerp(0, _OptimizedForce[1], _NowForce);

		_TurnAccel = data._TurnAccel;
		_CorrectionTurnSpeed = data._CorrectionTurnSpeed;
		_MaxTurnSpeed = _CorrectionTurnSpeed;
		_MinTurnSpeed = -_MaxTurnSpeed;
	}
}
