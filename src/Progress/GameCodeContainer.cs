using System.Collections.Generic;

/// <summary>
/// The game codes (coupon names of GameCode_Data) this player has already redeemed.
/// </summary>
[System.Serializable]
public class GameCodeContainer
{
	public List<string> l_CodeName;

	public GameCodeContainer()
	{
		l_CodeName = new List<string>();
	}

	public GameCodeContainer(GameCodeContainer data)
	{
		l_CodeName = new List<string>(data.l_CodeName);
	}
}
