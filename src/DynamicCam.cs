/*
 * Moves the camera through a series of random shots around a target it gets from the game manager.
 * InitStatus must run first; until it does, LateUpdate does nothing. Each shot draws a distance, a
 * field of view with its change speed, a start position, an end position and a length in seconds.
 * LateUpdate then turns the camera toward the target, eases the field of view and slides the
 * position until that length runs out, and then cuts to a fresh shot. The fields below carry one
 * shot's state between frames.
 */
using UnityEngine;

public class DynamicCam : MonoBehaviour {

	
	[Header("Camera")]
	public Camera cam;

	[Header("Camera Target")]
	public GameObject lookTarget;

	Transform _myTransform;
	
	
	



	/// <summary>
	/// currentPos is the shot's start and nextPos its end; both are drawn by GetCurrentPos and
	/// GetNextPos at each cut.
	/// </summary>
	Vector3 currentPos;
	Vector3 nextPos;
	/// <summary>
	/// nextPos expressed in the target's local space, recomputed every frame in Tracking.
	/// </summary>
	Vector3 finalDest;
	public float fovSpeed;
	float currentFovSpeed;

	float currentFov;
	float targetFov;

	public float damping    = 3.0f;

	[Header("Camera Moving Speed")]
	public float camSpeed = 3.0f; 

	[Header("Camera Fov Range")]
	public float minFov = 5.0f;//seeing range min
	public float maxFov = 250.0f;//seeing range max
	public float minFovSpeed = 1.0f;
	public float maxFovSpeed = 360.0f;

	[Header("Camera Distance Range")]
	public float minRad = 10.0f;
	public float maxRad = 200.0f;

	float radius;
	/// <summary>
	/// Time.time at the start of the current shot; both the field of view and the position are
	/// timed from it.
	/// </summary>
	float startTime;



		
	/// <summary>
	/// Seconds left in the current shot, drawn between camTimerMin and camTimerMax and counted down
	/// in LateUpdate.
	/// </summary>
	public float camTimer;
	[Header("Camera Distance Range")]
	public float camTimerMin = 10.0f;
	public float camTimerMax = 20.0f;
	float tempTimer;


	float journeyLength;
	float distCovered;
	float fracJourney;
	float dist;

	bool   targetSearch;
	bool   distanceSearch;





	[Header("Fade Texture")]
	public Texture2D fadeTexture;
	float fadeSpeed;
	[Header("Fade Time")]
	private float fadeAlpha = 1f;
	public float fadeDuration = 0.5f;
	private bool fadeOutStart = true;
	private bool fadeIn;
	private bool fadeOut = true;



	bool _IsInit;

	/// <summary>
	/// cam must be resolved before GetFov, which reads its field of view. GetNextPos is not called
	/// here, so the first shot ends at the object's own local position from the moment of this
	/// call.
	/// </summary>
	public void InitStatus()
	{
		_IsInit = true;
		currentFov = 60.0f;
		if (cam == null)
		{
			cam = GetComponent<Camera> ();
		}
		GetFov();
		// A fadeDuration of 0.5 gives a fade speed of 2 per second.
		fadeSpeed = 1f / fadeDuration;
		currentPos = transform.localPosition;
		nextPos = transform.localPosition;
		finalDest = transform.localPosition;
		GetTarget();
		RadiusRoulette();
		GetCurrentPos();
		ResetCamTimer(); 
		startTime = Time.time;
	}
		
	void LateUpdate()
	{
		if(_IsInit == false)
			return;
		camTimer = camTimer - Time.deltaTime*1.0f;


		// if camTimer's value is not negative
		if(camTimer >= 0.0f)
		{
			targetSearch = false;
			distanceSearch = false;
			
			
			Looking();
			Tracking();

			// fadeIn is true only during the last two seconds of a shot.
			if(camTimer >= 2.0f)
			{
				fadeIn = false;
			}
			else
			{
				fadeIn = true;
			}

		}


		// if camTimer's value is below zero
		if(camTimer < 0.0f)
		{
			// If the manager returns null, lookTarget keeps the previous target for the new shot.
			GetTarget();

			targetSearch = true;
			// Both flags are set just before they are tested, so the block below runs on every
			// cut.
			distanceSearch = true;

			// if distanceSearch is true, random distance to new target is generated.
			if(distanceSearch)
			{

				RadiusRoulette();
				GetFov();

				// GetCurrentPos must come before resetPos, which snaps the object to the new
				// start. ResetTimer then restarts the clock so Looking and Tracking begin from
				// fraction zero on the next frame.
				GetCurrentPos();
				GetNextPos();
				

				// reset start position to camera's position.
				resetPos();
				// Faces the target at once, so the new shot does not open with a slow turn.
				ResetLook();

				fadeOut = true;
				ResetTimer();
				ResetCamTimer();
			}

			
		}
		
		
	}
	
	void GetTarget()
	{
		var target = Game_Manager._Game_Manager.RandomSelectPlane();
		if (target == null)
		{
			return;
		}

		lookTarget = target.gameObject;
	}

	void ResetLook()
	{
		cam.transform.LookAt(lookTarget.transform);

	}

	void Looking()
	{
		// if target is not null
		if(lookTarget)
			{
				// change presence: from currentFov toward targetFov at the shot's drawn speed, in
				// degrees per second since the shot began
				cam.fieldOfView = Mathf.Lerp (currentFov, targetFov, (Time.time - startTime) * currentFovSpeed / Mathf.Abs(targetFov - currentFov));
				
				// moving... view to target...
				Quaternion rotation = Quaternion.LookRotation(lookTarget.transform.position - cam.transform.position);
				// Each frame closes Time.deltaTime*damping of the remaining angle. At 60 fps with
				// damping 3, that is 5% per frame, so the turn slows as it nears the target.
				cam.transform.rotation = Quaternion.Lerp(cam.transform.rotation, rotation, Time.deltaTime * damping);
			}
	}
	
	void Tracking()
	{
		
		// get finalDest
		finalDest = lookTarget.transform.InverseTransformPoint(nextPos);
		
		// current presence camSpeed...
		distCovered = (Time.time - startTime) * camSpeed;
		journeyLength = Vector3.Distance(currentPos, finalDest);
		
		// get fracJourney
		fracJourney = distCovered / journeyLength;

		gameObject.transform.localPosition = Vector3.Lerp(currentPos, finalDest, fracJourney);
	}

	// renew camTimer
	void ResetCamTimer()
	{
		camTimer = Random.Range(camTimerMin, camTimerMax);
	}

	void ResetTimer()
	{
		startTime = Time.time;
	}
	

	void RadiusRoulette()
	{
		radius = Random.Range(minRad, maxRad);
	}

	void GetCurrentPos()
	{
		Vector3 pos = transform.localPosition;
		Vector3 result = transform.localPosition;
		float heightStandard = 0.0f;
		float tempHeightStandard = 0.0f;
		
		// generate random value
		pos = Random.onUnitSphere * radius;
		// Only the direction comes from the sphere. The radius from RadiusRoulette is lost in
		// normalizing, and the length is drawn again.
		result = pos.normalized * Random.Range(minRad, maxRad);
		// y to low: more move, top: less move
		heightStandard = result.y;
		// A point below zero is lifted by 130 and one above zero by 50. For example, length 100
		// with direction y -0.5 gives y 80, while y +0.5 gives y 100.
		if(heightStandard <= 0.0f)
		{
			tempHeightStandard = (heightStandard * (1.0f)) + 130.0f;
		}
		else
		{
			tempHeightStandard = result.y + 50.0f;
		}
		
		
		// Store to currentPos
		currentPos = new Vector3(result.x, tempHeightStandard, result.z);
	}

	/// <summary>
	/// Draws the shot's end position using the same rule as GetCurrentPos.
	/// </summary>
	void GetNextPos()
	{
		Vector3 pos = transform.localPosition;
		Vector3 result = transform.localPosition;
		float heightStandard = 0.0f;
		float tempHeightStandard = 0.0f;
		
		// generate random value
		pos = Random.onUnitSphere * radius;
		result = pos.normalized * Random.Range(minRad, maxRad);
		
		// y to low: more move, top: less move
		heightStandard = result.y;
		if(heightStandard <= 0.0f)
		{
			tempHeightStandard = (heightStandard * (1.0f)) + 130.0f;
		}
		else
		{
			tempHeightStandard = result.y + 50.0f;
		}
		
		// Store to nextPos
		nextPos = new Vector3(result.x, tempHeightStandard, result.z);
	}

	void GetFov()
	{
		currentFovSpeed = Random.Range(minFovSpeed, maxFovSpeed);
		targetFov = Random.Range(minFov, maxFov);
		// The change starts from whatever field of view the camera has now, which is the value the
		// previous shot left behind.
		currentFov = cam.fieldOfView;
	}

	void resetPos()
	{
		gameObject.transform.localPosition = new Vector3(currentPos.x, currentPos.y, currentPos.z);
	}

		
}
