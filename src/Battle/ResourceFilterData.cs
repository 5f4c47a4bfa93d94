using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The planes of one legion: each plane's data row, its body prefab (null for an empty slot or a
/// missing prefab), the legion numbers it fights for and its point in the formation.
/// Legion types: 0 ally bombers, 1 ally fighters, 2 enemy wave, 3 boss, 4 ace, 5 zeppelin,
/// 6 balloon, 7 elite balloon.
/// </summary>
public class ResourceFilterData
{
	public List<Plane_Data> l_Plane_Data = new List<Plane_Data>();
	public List<GameObject> l_PlaneOBJ = new List<GameObject>();
	public List<int> l_LegionNum = new List<int>();
	public List<Vector3> l_FormationPoint = new List<Vector3>();

	/// <summary>
	/// One plane for each slot, in slot order.
	/// </summary>
	public void ResourceFilter(int legionType, Slot_Data[] a_Slot)
	{
		for (int i = 0; i < a_Slot.Length; i++)
		{
			AddPlane(legionType, i, a_Slot[i]._Plane_Data);
		}
	}

	/// <summary>
	/// One plane for each enemy index, looked up in the legion type's table.
	/// </summary>
	public void ResourceFilter(int legionType, List<int> l_Index)
	{
		for (int i = 0; i < l_Index.Count; i++)
		{
			AddPlane(legionType, i, Load_Manager._Load_Manager.SetPlaneData(legionType, l_Index[i]));
		}
	}

	/// <summary>
	/// The one plane of a legion's list place, for a body change during play.
	/// </summary>
	public void ResourceFilter(int legionType, int listNum, int planeIndex)
	{
		AddPlane(legionType, listNum, Load_Manager._Load_Manager.SetPlaneData(legionType, planeIndex));
	}

	void AddPlane(int legionType, int listNum, Plane_Data planeData)
	{
		l_Plane_Data.Add(planeData);
		l_PlaneOBJ.Add(Load_Manager._Load_Manager.SelectOBJ(BodyType(legionType), BodyResource(legionType, listNum, planeData)));
	}

	/// <summary>
	/// A selected custom bomber or fighter replaces the ally planes' bodies, one custom body for
	/// each list place (the last one repeats).
	/// </summary>
	string BodyResource(int legionType, int listNum, Plane_Data planeData)
	{
		if (legionType > 1 || planeData._PlaneResource.Equals("None"))
			return planeData._PlaneResource;
		CustomContainer custom = Load_Manager._Load_Manager._LocalGame_Data._CustomContainer;
		int customIndex = legionType == 0 ? custom._SelectedBomberCustomIndex : custom._SelectedFighterCustomIndex;
		if (customIndex == 0)
			return planeData._PlaneResource;
		List<string> l_Resource = Load_Manager._Load_Manager.SetPlaneCustomData(customIndex).l_ResourceIndex;
		return l_Resource[Mathf.Min(listNum, l_Resource.Count - 1)];
	}

	Load_Manager.ResourceType BodyType(int legionType)
	{
		switch (legionType)
		{
			case 0: return Load_Manager.ResourceType.AllyAttacker;
			case 1: return Load_Manager.ResourceType.AllyFighter;
			case 2: return Load_Manager.ResourceType.EnemyFighter;
			case 3: return Load_Manager.ResourceType.EnemyBomber;
			case 4: return Load_Manager.ResourceType.Ace;
			case 5: return Load_Manager.ResourceType.Zeppelin;
			default: return Load_Manager.ResourceType.Balloon;
		}
	}

	/// <summary>
	/// A V in the guide's frame: the first plane leads at the centre, the others alternate right
	/// and left, each pair a further width/count out and depth back. For 3 planes, 200 and 50:
	/// (0,0,0), (66.7,0,-50), (-66.7,0,-50).
	/// </summary>
	public void FormationPointSetting(int count, float width, float depth)
	{
		l_FormationPoint.Clear();
		float step = width / count;
		for (int i = 0; i < count; i++)
		{
			int rank = (i + 1) / 2;
			float side = (i % 2 == 1) ? 1 : -1;
			l_FormationPoint.Add(new Vector3(side * rank * step, 0, -rank * depth));
		}
	}
}
