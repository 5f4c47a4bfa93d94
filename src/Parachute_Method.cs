/*
 * Drops a parachute from a plane's position along a random, mostly downward direction.
 * SetParachute must run first: it places the object, sets the visibility of its first child and
 * picks a speed between 5 and 15. Update then moves it while the plane's y stays above -75, and
 * deactivates it once the plane drops below.
 */
using UnityEngine;

public class Parachute_Method : MonoBehaviour {
	public Transform _ThisT;
	public Transform _PlaneT;
	private float _ThisTDownSpeed;
	private Vector3 _ThisTVector;

	public void SetParachute(Transform planeT, bool isVisable)
	{
		if (_ThisT == null)
		{
			_ThisT = this.transform;
		}

		_ThisT.GetChild(0).gameObject.SetActive(isVisable);

		_PlaneT = planeT;
		_ThisT.position = _PlaneT.position;
		_ThisT.rotation = Quaternion.identity;

		_ThisTDownSpeed = 10.0f + Random.Range(-5.0f, 5.0f);
		// Random x and z in [-1, 1] plus -10 on y, normalized, keep the motion close to vertical;
		// (1, -10, 0) normalizes to about (0.0995, -0.995, 0).
		_ThisTVector = Vector3.forward * Random.Range(-1.0f, 1.0f) + Vector3.right * Random.Range(-1.0f, 1.0f) + Vector3.down * 10.0f;
		_ThisTVector = _ThisTVector.normalized;

		_ThisT.gameObject.SetActive(true);
	}

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		ParachuteControl();
	}

	void ParachuteControl()
	{
		// _ThisT stays null until SetParachute runs, so nothing moves before that call.
		if (_ThisT == null)
			return;

		if (_PlaneT.position.y > -75.0f)
		{
			_ThisT.Translate(_ThisTDownSpeed * _ThisTVector * Time.deltaTime);
		}
		else
		{
			_ThisT.gameObject.SetActive(false);
		}
	}
}
