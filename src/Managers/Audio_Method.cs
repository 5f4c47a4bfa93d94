/*
 * Audio_Pool lends this source through InitData, which caches components on first use, places the
 * source on a parent and stores its clips and settings. PlayAudio then picks a clip and sets its
 * pitch and volume. ReturnPool stops it and hands it back to Audio_Pool.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One pooled sound source. Its volume is the Audio_Manager volume of its type number times the
/// player's music or effect volume.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class Audio_Method : MonoBehaviour {
	public Transform _ThisT;
	public AudioSource _AudioSource;
	public AudioType _AudioType;
	public int _VolumeType;
	public List<AudioClip> l_AudioClip = new List<AudioClip>();

	public void InitData(Transform parentT, List<AudioClip> l_Clip, AudioType audioType, int volumeType, bool isLoop, bool isFollow)
	{
		if (_ThisT == null)
		{
			_ThisT = transform;
			_AudioSource = GetComponent<AudioSource>();
		}
		gameObject.SetActive(true);

		if (isFollow)
		{
			_ThisT.parent = parentT;
		}
		_ThisT.position = parentT.position;

		l_AudioClip.Clear();
		l_AudioClip.AddRange(l_Clip);
		_AudioType = audioType;
		_VolumeType = volumeType;
		_AudioSource.loop = isLoop;
	}

	public void PlayAudio()
	{
		PlayAudio(1.0f);
	}

	public void PlayAudio(float pitch)
	{
		// Random.Range with ints excludes the upper bound, so every stored clip can be chosen; the
		// list must hold at least one clip.
		_AudioSource.clip = l_AudioClip[Random.Range(0, l_AudioClip.Count)];
		_AudioSource.pitch = pitch;
		// Volume is set only when a clip starts, so option changes reach a looping sound only on
		// its next PlayAudio.
		_AudioSource.volume = GetVolume();
		_AudioSource.Play();
	}

	float GetVolume()
	{
		float volume = 1.0f;
		if (Audio_Manager._Audio_Manager != null)
		{
			Audio_Manager.VolumeType vT = Audio_Manager._Audio_Manager._VolumeType;
			// Example: _VolumeType 3 with _Type03 at 0.5 and an effect volume of 0.8 gives 0.4.
			// Numbers outside 1 to 6 keep the base of 1.
			switch (_VolumeType)
			{
				case 1: volume = vT._Type01; break;
				case 2: volume = vT._Type02; break;
				case 3: volume = vT._Type03; break;
				case 4: volume = vT._Type04; break;
				case 5: volume = vT._Type05; break;
				case 6: volume = vT._Type06; break;
			}
		}
		if (Option_Manager._Option_Manager != null)
		{
			if (_AudioType == AudioType.SE_Eff)
			{
				volume *= Option_Manager._Option_Manager._Option_Data._SEVolume;
			}
			else
			{
				volume *= Option_Manager._Option_Manager._Option_Data._BGMVolume;
			}
		}
		return volume;
	}

	public void ReturnPool()
	{
		_AudioSource.Stop();
		gameObject.SetActive(false);
		Audio_Pool._Audio_Pool.UsedAudio(this);
	}
}
