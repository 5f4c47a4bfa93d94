/*
 * This is the save form of UniformContainer: ownership and pinned medal indexes, without medal
 * list positions.
 */
using System.Collections.Generic;

[System.Serializable]
public class SaveUniformContainer
{
	public int _UniformIndex;
	public List<int> l_MedalIndex = new List<int>();
	public bool _IsGet;
}
