/*
 * A keyboard test for audio. Pressing A copies _Original's custom rolloff curve to _Copy, and
 * holding Space plays the first clip in l_AudioClip over and over.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestAudioControl : MonoBehaviour {

	public AudioSource _AudioSource;
	public bool _NonStopControl = false;

	public float lastTime = 0.0f;
	public float interval = 0.02f;
	public AudioSource _Original;
	
	public AudioSource _Copy;
	public List<AudioClip> l_AudioClip = new List<AudioClip>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		
		if (Input.GetKeyDown (KeyCode.A))
			
		{
			// 0 - Volume rolloff
			_Copy.SetCustomCurve (AudioSourceCurveType.CustomRolloff, _Original.GetCustomCurve (AudioSourceCurveType.CustomRolloff));
		}
		
		if (Input.GetKey (KeyCode.Space)) {
			// lastTime holds the earliest time the next play may start. With interval 0.02, this
			// allows at most one play per frame and no more than about fifty per second.
			if (lastTime < Time.time) {
				lastTime = Time.time + interval;
				_AudioSource.PlayOneShot (l_AudioClip [0]);
			}
		} else {
			if (_NonStopControl == true)
				return;
		}
	}
}
