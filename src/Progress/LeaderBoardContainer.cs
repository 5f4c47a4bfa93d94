/// <summary>
/// The player's leaderboard records: best stage cleared, enemy planes downed and fame earned
/// by commander returns. Each change is posted to the platform's leaderboard when it is there.
/// </summary>
[System.Serializable]
public class LeaderBoardContainer
{
	public int _MaxStage;
	public long _DownCount;
	public long _GetFame;

	public LeaderBoardContainer()
	{
		_MaxStage = 0;
		_DownCount = 0;
		_GetFame = 0;
	}

	public LeaderBoardContainer(LeaderBoardContainer data)
	{
		_MaxStage = data._MaxStage;
		_DownCount = data._DownCount;
		_GetFame = data._GetFame;
	}

	public void MaxStageCheck(int stageNum)
	{
		if (stageNum <= _MaxStage)
		{
			return;
		}
		_MaxStage = stageNum;
		SendLeaderBoard("LeaderBoard_MaxStage", _MaxStage);
	}

	public void DownCountCheck(int downCount)
	{
		_DownCount += downCount;
		SendLeaderBoard("LeaderBoard_DownCount", _DownCount);
	}

	public void GetFameCheck(int fame)
	{
		_GetFame += fame;
		SendLeaderBoard("LeaderBoard_GetFame", _GetFame);
	}

	void SendLeaderBoard(string id, long score)
	{
		if (Platform_Manager._Platform_Manager != null)
		{
			Platform_Manager._Platform_Manager.GPGS_LeaderBoard(id, score);
		}
	}
}
