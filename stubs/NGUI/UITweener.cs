// Stands in for NGUI's UITweener: the base of the tweens, moving a factor from 0 to 1 over duration.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public bool ignoreTimeScale = true;

	float mFactor;

	public float tweenFactor { get { return mFactor; } }

	protected abstract void OnUpdate(float factor);

	void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		mFactor = duration > 0f ? Mathf.Clamp01(mFactor + delta / duration) : 1f;
		OnUpdate(mFactor);
		if (mFactor >= 1f)
		{
			enabled = false;
		}
	}

	public void PlayForward()
	{
		enabled = true;
	}

	public void ResetToBeginning()
	{
		mFactor = 0f;
		OnUpdate(mFactor);
	}
}
