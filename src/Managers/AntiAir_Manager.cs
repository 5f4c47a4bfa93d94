using UnityEngine;

/// <summary>
/// Picks the bombers' anti-air aim. Manual: the crosshair (_AimT) follows the held touch on the
/// formation's height and the live enemy nearest to it is selected. Auto: the live enemy nearest to
/// the formation is selected. None: nothing is selected.
/// </summary>
public class AntiAir_Manager : MonoBehaviour
{
	public static AntiAir_Manager _AntiAir_Manager;

	public Transform _ThisT;
	public AntiAirType _AntiAirType = AntiAirType.None;
	public Transform _AimT;
	public Transform _SelectedTargetT;
	public Air_Method _SelectedTargetMethod;

	private bool _InitStatusEnd;

	public bool IsInitStatusEnd()
	{
		return _InitStatusEnd;
	}

	void InitStatus()
	{
		if (IsInitStatusEnd()) return;

		_AntiAir_Manager = this;
		_ThisT = transform;
		_AimT = _ThisT.FindChild("Aim");

		_InitStatusEnd = true;
	}

	void Update()
	{
		InitStatus();

		if (Game_Manager._Game_Manager == null || !Game_Manager._Game_Manager.IsInitStatusEnd()) return;

		switch (_AntiAirType)
		{
			case AntiAirType.Manual:
				AimControl();
				SelectTarget(_AimT.position);
				break;
			case AntiAirType.Auto:
				SelectTarget(Game_Manager._Game_Manager._ThisT.position);
				break;
			default:
				_SelectedTargetT = null;
				_SelectedTargetMethod = null;
				break;
		}
	}

	/// <summary>
	/// The mode the allied planes follow: the anti-air mode while it has a target, else None.
	/// </summary>
	public AntiAirType GetAiMode()
	{
		if (_SelectedTargetMethod == null)
		{
			return AntiAirType.None;
		}
		return _AntiAirType;
	}

	void AimControl()
	{
		if (!Input.GetMouseButton(0) || Camera.main == null) return;

		// The touch ray meets the horizontal plane at the formation's height.
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (ray.direction.y == 0) return;
		float height = Game_Manager._Game_Manager._ThisT.position.y;
		float distance = (height - ray.origin.y) / ray.direction.y;
		if (distance < 0) return;
		_AimT.position = ray.origin + ray.direction * distance;
	}

	/// <summary>
	/// Enemy legions are 2 and up; the boss legion 3 counts only during an event, as in
	/// Air_Method's own anti-air search.
	/// </summary>
	void SelectTarget(Vector3 point)
	{
		Air_Method target = null;
		float targetDistance = Mathf.Infinity;
		for (int i = 2; i < Game_Manager._Game_Manager.l_LegionList.Count; i++)
		{
			LegionList legion = Game_Manager._Game_Manager.l_LegionList[i];
			if (!legion._IsActive) continue;
			if (i == 3 && Game_Manager._Game_Manager._GameStatus != GameStatus.S_Event) continue;

			for (int j = 0; j < legion.l_Data.Count; j++)
			{
				Air_Method data = legion.l_Data[j];
				if (!data.CheckBody() || data._PlaneStatus.CheckHealth() == 0) continue;
				if (!(data._OS == ObjectStatus.O_Live || data._OS == ObjectStatus.O_Return || data._OS == ObjectStatus.O_Cruise)) continue;

				float distance = Vector3.Distance(data._ThisT.position, point);
				if (distance < targetDistance)
				{
					targetDistance = distance;
					target = data;
				}
			}
		}

		_SelectedTargetMethod = target;
		_SelectedTargetT = target == null ? null : target._ThisT;
	}
}
