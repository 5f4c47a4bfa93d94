using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pool of sound sources; l_UsedAudioPool holds idle ones and l_UseAudioPool holds the ones lent
/// out. Clips are loaded by name from Resources/Sound once and kept.
/// </summary>
public class Audio_Pool : MonoBehaviour {
	public Transform _ThisT;
	public Transform _AudioT;
	public int _PoolCreateCount = 10;
	public List<Audio_Method> l_UseAudioPool = new List<Audio_Method>();
	public List<Audio_Method> l_UsedAudioPool = new List<Audio_Method>();
	public static Audio_Pool _Audio_Pool;
	private bool _InitStatusEnd;
	private Dictionary<string, AudioClip> d_AudioClip = new Dictionary<string, AudioClip>();

	public bool IsInitStatusEnd()
	{
		return _InitStatusEnd;
	}

	void InitStatus()
	{
		if (IsInitStatusEnd())
			return;

		_Audio_Pool = this;

		_ThisT = this.transform;
		_AudioT = _ThisT.GetChild(0);

		CreateAudio(_PoolCreateCount);

		_InitStatusEnd = true;
	}

	void Update () {
		InitStatus();
	}

	void CreateAudio(int count)
	{
		// The template is cloned while active, then hidden again, as in Explosion_Pool.
		_AudioT.gameObject.SetActive(true);
		for (int i = 0; i < count; ++i)
		{
			Transform _CreateT = (Transform)Instantiate(_AudioT, _ThisT.position, Quaternion.identity);
			_CreateT.parent = _ThisT;

			l_UsedAudioPool.Add(_CreateT.GetComponent<Audio_Method>());
			_CreateT.gameObject.SetActive(false);
		}
		_AudioT.gameObject.SetActive(false);
	}

	AudioClip SelectAudioClip(string clipName)
	{
		AudioClip clip;
		if (!d_AudioClip.TryGetValue(clipName, out clip))
		{
			clip = Resources.Load("Sound/" + clipName, typeof(AudioClip)) as AudioClip;
			d_AudioClip[clipName] = clip;
		}
		return clip;
	}

	/// <summary>
	/// Lends a source holding the named clips (one is picked at random on each play), placed on
	/// parentT and following it when isFollow is set. volumeType 1 to 6 picks the
	/// Audio_Manager._VolumeType entry. The pool grows when it is empty.
	/// </summary>
	public Audio_Method UseAudio(Transform parentT, List<string> l_ClipName, AudioType audioType, int volumeType, bool isLoop, bool isFollow)
	{
		if (l_UsedAudioPool.Count == 0)
		{
			CreateAudio(1);
		}

		List<AudioClip> l_Clip = new List<AudioClip>();
		for (int i = 0; i < l_ClipName.Count; ++i)
		{
			l_Clip.Add(SelectAudioClip(l_ClipName[i]));
		}

		Audio_Method _AM = l_UsedAudioPool[0];
		l_UsedAudioPool.RemoveAt(0);
		l_UseAudioPool.Add(_AM);
		_AM.InitData(parentT, l_Clip, audioType, volumeType, isLoop, isFollow);
		return _AM;
	}

	public void UsedAudio(Audio_Method data)
	{
		// Audio_Manager returns its music source on every frame of an air raid's readiness; only
		// a source still lent out goes back into the idle list.
		if (!l_UseAudioPool.Remove(data))
			return;

		data._ThisT.parent = _ThisT;
		l_UsedAudioPool.Add(data);
	}
}
