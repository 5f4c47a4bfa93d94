/*
 * Plays a particle burst and, after a delay, pulls its particles toward Target. When none are left
 * alive, it reports its cost type and itself to UI_Reward and hides after one second. InitData
 * starts each use. Update does nothing while the cost type is None, which is also the state after
 * a burst has been reported.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class MoneyCollet : MonoBehaviour {
    
	private CostType _CostType;
	ParticleSystem m_System;
	/// <summary>
	/// Filled by GetParticles each frame and sized in InitData to the system's maxParticles.
	/// </summary>
	ParticleSystem.Particle[] m_Particles;
	public Transform Target;
	public float Speed = 1f;
	public float _StartTime;
	Vector3 TargetPos;
	public bool _Magnetic = false;

	public bool ResetReady = false;

	public float _Timer;
	public float TimeInterval;
	int ParticleCount;


	void Start()
	{
	}

	void Update () {
		if (_CostType == CostType.None)
			return;
		int numParticlesAlive = m_System.GetParticles(m_Particles);

		// if particles exist..
		if (numParticlesAlive > 0)
		{
			// Counts down from TimeInterval; the pull toward Target begins once it reaches zero.
			_Timer -= Time.deltaTime;

			if (_Timer <= 0.0f) {
				_Magnetic = true;
			}

			if (_Magnetic == false)
				return;
			
			Vector3 destinationVector = Target.transform.position;

			for (int i = 0; i < numParticlesAlive; i++) {

				//Distance measurement.
				float dist = Vector3.Distance (m_Particles [i].position, destinationVector);
				//if more than a certain degree of Let's approach.
				if (Vector3.Distance (m_Particles [i].position, destinationVector) > 0.1f && _Magnetic == true) {
					// Elapsed time is counted from InitData, not from when the pull began, so the
					// fraction is already large when the pull starts. For example, Speed 1, 3 s
					// elapsed and a particle 6 away moves half of the way this frame.
					float distCovered = (Time.time - _StartTime) * Speed;

					float fracJourney = distCovered / dist;

					m_Particles [i].position = Vector3.Lerp (m_Particles [i].position, destinationVector, fracJourney);
				}
        }
            m_System.SetParticles(m_Particles, numParticlesAlive);
        }
        else
        {
			UI_Reward._UI_Reward.UsedEffect (_CostType, this);
			// Clearing the cost type right after the report keeps it from being sent again while
			// the coroutine waits.
			_CostType = CostType.None;
			StartCoroutine (ParticleTimer ());
        }
    }

	void LateUpdate()
	{
		
	}

	IEnumerator ParticleTimer()
	{
		yield return new WaitForSeconds (1f);
		m_System.Clear (true);
		gameObject.SetActive (false);
	}

	public void InitData(CostType costType)
	{
		gameObject.SetActive (true);
		// A reuse within the second after the last burst ended cancels that burst's hiding.
		StopAllCoroutines ();
		if (m_System == null)
		{
			m_System = GetComponent<ParticleSystem>();
		}
		
		// The buffer is reallocated only when it is missing or smaller than maxParticles.
		if (m_Particles == null || m_Particles.Length < m_System.maxParticles)
		{
			m_Particles = new ParticleSystem.Particle[m_System.maxParticles];
		}	
		m_System.Play ();
		_CostType = costType;
		_StartTime = Time.time;
		_Timer = TimeInterval;	
		_Magnetic = false;
	}
}
