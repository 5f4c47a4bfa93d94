/*
 * A keyboard test for the particle group under the first child. Start gathers that group's
 * particle systems. Holding Space then plays them, and releasing it stops them unless
 * _NonStopControl is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestParticleControl : MonoBehaviour {

	public bool _NonStopControl = false;
	public List<ParticleSystem> l_ParticleSystem = new List<ParticleSystem>();

	// Use this for initialization
	void Start () {
		Transform _GroupRoot = transform.GetChild (0);
		ParticleSystem _PartcleSystem = _GroupRoot.GetComponent<ParticleSystem>();
		// If the group root has no particle system of its own, nothing is collected, not even from
		// its children.
		if (_PartcleSystem == null)
			return;
		_PartcleSystem.playOnAwake = false;
		l_ParticleSystem.Add (_PartcleSystem);
		
		// Only active direct children are added; playOnAwake is turned off so each system waits
		// for Space.
		for (int i = 0; i < _GroupRoot.childCount; i++) {
			if (_GroupRoot.GetChild (i).gameObject.activeSelf == false)
				continue;
			
			_PartcleSystem = _GroupRoot.GetChild (i).GetComponent<ParticleSystem> ();
			if (_PartcleSystem == null)
				continue;
			_PartcleSystem.playOnAwake = false;
			l_ParticleSystem.Add (_PartcleSystem);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Input.GetKey (KeyCode.Space)) {
			foreach(ParticleSystem ps in l_ParticleSystem)
			{
				if(ps.isPlaying == false)
				{
					ps.Play();
				}
			}
		} else {
			if(_NonStopControl == true)
				return;
			
			foreach(ParticleSystem ps in l_ParticleSystem)
			{
				if(ps.isPlaying == true)
				{
					ps.Stop();
				}
			}
		}
	}
}
