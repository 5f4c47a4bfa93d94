/*
 * Keeps this object's particle system moving while the game is paused. Only at a time scale of
 * exactly zero does it advance the system and its children by the unscaled frame time; scales
 * above zero up to 0.001 do nothing.
 */
using UnityEngine;


public class ParticleAnimator : MonoBehaviour 
{        
	private ParticleSystem pSystem;
	
	public void Awake()
	{
		if(pSystem == null)
		{
			pSystem = gameObject.GetComponent<ParticleSystem>();
		}
	}
	
	public void Update()
	{
		if (Time.timeScale > 0.001f)
			return;
		
		if (Time.timeScale == 0f)
			pSystem.Simulate (Time.unscaledDeltaTime, true, false);
	}

}
