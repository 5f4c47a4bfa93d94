using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Play and pause times. Losing focus stores this part at once under "BT_Date", so a session
/// closed while paused still knows when it paused; regaining focus removes that entry again.
/// </summary>
[Serializable]
public class Date_Data
{
	public DateTime _LastDate;
	public DateTime _PauseDate;
	public float _FocusTime;
	public double _PauseTime;

	public Date_Data()
	{
		_LastDate = DateTime.Now;
		_PauseDate = _LastDate;
		_FocusTime = 0f;
		_PauseTime = 0;
	}

	public Date_Data(Date_Data data)
	{
		_LastDate = data._LastDate;
		_PauseDate = data._PauseDate;
		_FocusTime = data._FocusTime;
		_PauseTime = data._PauseTime;
	}

	/// <summary>
	/// Per frame while the game runs: adds the frame to the time played and stamps the time.
	/// </summary>
	public void FocusTimeCheck()
	{
		_FocusTime += Time.unscaledDeltaTime;
		_LastDate = DateTime.Now;
	}

	public void PauseCheck()
	{
		_PauseDate = DateTime.Now;
		ES2.Save<Date_Data>(this, "BT_Date", new ES2Settings(ES2Settings.SaveLocation.File));
	}

	/// <summary>
	/// Waits for the frame to end, then keeps how long the game was away and saves.
	/// </summary>
	public IEnumerator ResumeCheck()
	{
		yield return new WaitForEndOfFrame();
		_LastDate = DateTime.Now;
		_PauseTime = (_LastDate - _PauseDate).TotalSeconds;
		if (ES2.Exists("BT_Date"))
		{
			ES2.Delete("BT_Date");
		}
		Load_Manager._Load_Manager.SaveGameData();
	}
}
