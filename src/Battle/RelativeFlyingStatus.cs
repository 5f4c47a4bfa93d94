using UnityEngine;

/// <summary>
/// Where a target point lies from the plane now, and where the rival will lie from it at the
/// predicted meeting time.
/// </summary>
[System.Serializable]
public class RelativeFlyingStatus
{
	// The point in the plane's own frame: x right, z ahead.
	public Vector3 _NowPoint;
	public float _NowDistance;
	// Angle between the nose and the line to the point.
	public float _NowPointAngle;
	// Angle between the plane's heading and the target's heading.
	public float _NowVectorAngle;
	public float _EncounterTime;

	public Vector3 _LaterPoint;
	public float _LaterDistance;
	public float _LaterPointAngle;
	public float _LaterVectorAngle;

	public void NowTargetData(Transform thisT, Vector3 targetPoint, Vector3 targetVec)
	{
		_NowPoint = thisT.InverseTransformPoint(targetPoint);
		_NowDistance = Vector3.Distance(thisT.position, targetPoint);
		_NowPointAngle = Vector3.Angle(thisT.forward, targetPoint - thisT.position);
		_NowVectorAngle = Vector3.Angle(thisT.forward, targetVec);
	}

	/// <summary>
	/// Time until the plane meets its target: the distance over the closing speed, or over the
	/// plane's own speed when they close slower than that. Head-on at 60 and 40 from 500 gives 5 s.
	/// </summary>
	public void EncounterTimeCheck(Air_Method data)
	{
		Vector3 toTarget = data._TargetT.position - data._ThisT.position;
		float closingSpeed = Vector3.Dot(Velocity(data) - Velocity(data._TargetMethod), toTarget.normalized);
		_EncounterTime = toTarget.magnitude / Mathf.Max(closingSpeed, data._FlyingStatus._MoveSpeed);
	}

	/// <summary>
	/// Repeats NowTargetData between the two predicted poses (PredictionFlyingStatus 0 for the
	/// plane, 1 for its rival).
	/// </summary>
	public void LaterTargetData(Air_Method data)
	{
		PredictionFlyingStatus self = data._PredictionFlyingStatus[0];
		PredictionFlyingStatus rival = data._PredictionFlyingStatus[1];
		Vector3 offset = rival._Point - self._Point;
		Vector3 forward = self._Vec.normalized;
		Vector3 right = new Vector3(forward.z, 0, -forward.x).normalized;
		_LaterPoint = new Vector3(Vector3.Dot(offset, right), offset.y, Vector3.Dot(offset, forward));
		_LaterDistance = offset.magnitude;
		_LaterPointAngle = Vector3.Angle(forward, offset);
		_LaterVectorAngle = Vector3.Angle(forward, rival._Vec);
	}

	/// <summary>
	/// World velocity: airships and balloons drift by their custom move vector, planes fly along
	/// their flight vector.
	/// </summary>
	public static Vector3 Velocity(Air_Method data)
	{
		if (data._LegionListNum >= 5)
			return data._CustomMoveVec;
		return data._ThisT.TransformDirection(data._FlyingStatus._FlyVec) * data._FlyingStatus._MoveSpeed;
	}
}
