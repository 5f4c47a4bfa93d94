/*
 * Drives the hangar storage screen of the built game scene with button clicks and frame steps,
 * then checks labels, active panels and the saved game data. Every test starts with Open, which
 * resets the engine and uses a new empty save folder so each test begins a new game. Open then
 * waits for loading to finish, adds the given budget and fame, opens the storage screen and keeps
 * its transform in _StorageT for the Category, Tab, Cells and Text helpers. Press clicks a button,
 * runs one frame and requires that the engine logged no errors.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The hangar storage screen as the example's game scene holds it, pressed as a touch would.
/// </summary>
[Collection("Engine")]
public class StorageTests
{
	/// <summary>
	/// The data is read again on every use rather than cached, so it always comes from whichever
	/// load manager the latest Open produced.
	/// </summary>
	static LocalGame_Data Data => Load_Manager._Load_Manager._LocalGame_Data;

	/// <summary>
	/// Open sets this field, and every path helper below starts from it, so the helpers work only
	/// after Open.
	/// </summary>
	static Transform _StorageT;

	/// <summary>
	/// A new game in a fresh save folder with the budget and fame given, its storage screen opened
	/// by a press on StorageButton.
	/// </summary>
	static void Open(int budget, int fame)
	{
		Engine.Reset();
		// A unique folder on each call means no earlier save exists, so slots start at tier 1 and
		// items at level 0, as the tests below expect.
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "storage-" + System.Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Application.persistentDataPath);
		Transform uiRoot = GameScene.Build().transform.FindChild("UI Root");
		UI_Manager ui = uiRoot.FindChild("UI_Manager").GetComponent<UI_Manager>();
		// Waits up to 30 simulated seconds for both the load manager and the UI manager to report
		// that init is done. Budget and fame are added only after this point.
		Assert.True(Engine.RunUntil(() => Load_Manager._Load_Manager != null && Load_Manager._Load_Manager.IsInitStatusEnd() && ui.IsInitStatusEnd(), 30f));
		Data._BudgetMD.Plus(budget);
		Data._FameMD.Plus(fame);
		Assert.True(Press(uiRoot.FindChild("StorageButton")));
		// One more frame runs after the press before Storage is looked up and checked to be
		// active.
		Engine.Frame();
		_StorageT = ui.transform.FindChild("Storage");
		Assert.True(_StorageT.gameObject.activeSelf);
	}

	static bool Press(Transform buttonT)
	{
		// Click reports whether the press took effect. A disabled button returns false, which
		// TierUpgradeWithoutEnoughBudgetIsNotPossible relies on.
		bool pressed = buttonT.GetComponent<UIButton>().Click();
		Engine.Frame();
		// Any error the engine logged during the click or the following frame fails the test here.
		Assert.Empty(Engine.Errors);
		return pressed;
	}

	static Transform Category(string name) => _StorageT.FindChild("InfoFrame/" + name);

	static Transform Tab(string category, string tab) => Category(category).FindChild("ScrollFrame_H/ScrollView/Grid/Tabs/" + tab);

	/// <summary>
	/// The cells are the entries of the panel's UI_ScrollControl l_ChildList.
	/// </summary>
	static List<Transform> Cells(string category, string panel) =>
		Category(category).FindChild("InfoFrame/" + panel + "/ScrollFrame_V/Content").GetComponent<UI_ScrollControl>().l_ChildList;

	static string Text(Transform cellT, string path) => cellT.FindChild(path).GetComponent<UILabel>().text;

	[Fact]
	public void OpensOnFighterListingItsSlotsAndItems()
	{
		Open(0, 0);
		Assert.True(Category("Fighter").gameObject.activeSelf);
		Assert.False(Category("Bomber").gameObject.activeSelf);
		Assert.True(Category("Fighter").FindChild("InfoFrame/Plane").gameObject.activeSelf);

		List<Transform> slots = Cells("Fighter", "Plane");
		Assert.Equal(Data.a_FighterSlot.Length, slots.Count);
		Assert.Equal("Biplane fighter", Text(slots[0], "Name"));
		Assert.Equal("1", Text(slots[0], "Tier/Value"));
		// The first fighter tier upgrade costs 2,000, the figure the budget tests below are built
		// around.
		Assert.Equal("Upgrade 2,000", Text(slots[0], "TierUpgrade/Label"));
		// Slot 3 shows its NewPlane object instead of the Name label.
		Assert.True(slots[3].FindChild("NewPlane").gameObject.activeSelf);
		Assert.False(slots[3].FindChild("Name").gameObject.activeSelf);

		Assert.True(Press(Tab("Fighter", "Weapon")));
		Assert.True(Category("Fighter").FindChild("InfoFrame/Weapon").gameObject.activeSelf);
		Transform item = Assert.Single(Cells("Fighter", "Weapon"));
		Assert.Equal("Machine gun", Text(item, "Name"));
		Assert.Equal("Lv0", Text(item, "Level/Value"));
		Assert.Equal("Upgrade 100", Text(item, "Upgrade/Label"));
	}

	[Fact]
	public void BomberListsTheBomberSlotsAndItems()
	{
		Open(0, 0);
		Assert.True(Press(_StorageT.FindChild("ButtonFrame/Bomber")));
		Assert.False(Category("Fighter").gameObject.activeSelf);
		Assert.True(Category("Bomber").gameObject.activeSelf);

		List<Transform> slots = Cells("Bomber", "Plane");
		Assert.Equal(Data.a_BomberSlot.Length, slots.Count);
		Assert.Equal("Light bomber", Text(slots[0], "Name"));
		Assert.Equal("1", Text(slots[0], "Tier/Value"));

		Assert.True(Press(Tab("Bomber", "Weapon")));
		Assert.Equal("Defence gun", Text(Assert.Single(Cells("Bomber", "Weapon")), "Name"));
	}

	[Fact]
	public void TierUpgradeWithEnoughBudgetRaisesTheTierAndSpendsItsCost()
	{
		// A budget of 2500 minus the 2,000 tier cost leaves 500. The slot's tier label and the
		// best fighter tier both move to 2.
		Open(2500, 0);
		Transform slot = Cells("Fighter", "Plane")[0];
		Assert.True(Press(slot.FindChild("TierUpgrade")));
		Assert.Equal(2, Data.a_FighterSlot[0]._CurrentTier_Data._Tier);
		Assert.Equal(500, Data._BudgetMD._Money);
		Assert.Equal("2", Text(slot, "Tier/Value"));
		Assert.Equal(2, Data._FighterBestTier);
	}

	[Fact]
	public void TierUpgradeWithoutEnoughBudgetIsNotPossible()
	{
		// A budget of 1999 is one short of the 2,000 cost, so the button is disabled, the press
		// does nothing, and the tier and budget stay unchanged.
		Open(1999, 0);
		Transform upgrade = Cells("Fighter", "Plane")[0].FindChild("TierUpgrade");
		Assert.False(upgrade.GetComponent<UIButton>().isEnabled);
		Assert.False(Press(upgrade));
		Assert.Equal(1, Data.a_FighterSlot[0]._CurrentTier_Data._Tier);
		Assert.Equal(1999, Data._BudgetMD._Money);
	}

	[Fact]
	public void ItemUpgradeRaisesTheLevelAndSpendsBudget()
	{
		// Starting from 1000, the level 0 upgrade costs 100 and leaves 900. The label then shows
		// the next cost, 105.
		Open(1000, 0);
		Assert.True(Press(Tab("Fighter", "Weapon")));
		Transform item = Cells("Fighter", "Weapon")[0];
		Assert.True(Press(item.FindChild("Upgrade")));
		Assert.Equal(1, Data.l_ItemContainer[0]._PlaneItem_DataLevel);
		Assert.Equal(900, Data._BudgetMD._Money);
		Assert.Equal("Lv1", Text(item, "Level/Value"));
		Assert.Equal("Upgrade 105", Text(item, "Upgrade/Label"));

		// At its limit the item shows no upgrade; below it again, the same cell shows the upgrade.
		Data.l_ItemContainer[0]._PlaneItem_DataLevel = Data.l_ItemContainer[0]._PlaneItem_Data._LimitUpgaradeCount;
		// Switching to the Plane tab and back is what redraws the Weapon cells from the changed
		// level.
		Assert.True(Press(Tab("Fighter", "Plane")));
		Assert.True(Press(Tab("Fighter", "Weapon")));
		Assert.False(item.FindChild("Upgrade").gameObject.activeSelf);
		Assert.True(item.FindChild("UpgradeEnd").gameObject.activeSelf);
		Data.l_ItemContainer[0]._PlaneItem_DataLevel = 1;
		Assert.True(Press(Tab("Fighter", "Plane")));
		Assert.True(Press(Tab("Fighter", "Weapon")));
		Assert.True(item.FindChild("Upgrade").gameObject.activeSelf);
		Assert.False(item.FindChild("UpgradeEnd").gameObject.activeSelf);
	}

	[Fact]
	public void VariantUpgradeSpendsFame()
	{
		Open(0, 100);
		Transform weapon = Category("Fighter").FindChild("InfoFrame/Weapon");
		Vector3 origin = weapon.position;
		// The slot's Weapon button switches to the Weapon panel. Info on the item then moves that
		// panel, and Return moves it back to its saved origin.
		Assert.True(Press(Cells("Fighter", "Plane")[0].FindChild("Weapon")));
		Assert.True(weapon.gameObject.activeSelf);
		Assert.True(Press(Cells("Fighter", "Weapon")[0].FindChild("Info")));
		Assert.NotEqual(origin, weapon.position);

		Transform info = weapon.FindChild("Info");
		List<Transform> variants = info.FindChild("ScrollFrame_V/Content").GetComponent<UI_ScrollControl>().l_ChildList;
		Assert.Equal(2, variants.Count);
		// Upgrading the first of the two variants takes fame from 100 to 90, which shows in the
		// variant's Level label and in the Info frame's Fame count.
		Assert.True(Press(variants[0].FindChild("VariantUpgrade")));
		Assert.Equal(1, Data.l_ItemContainer[0].l_PlaneItemVariant_DataLevel[0]);
		Assert.Equal(90, Data._FameMD._Money);
		Assert.Equal("Lv1", Text(variants[0], "Level/Value"));
		Assert.Equal("90", Text(info, "Fame/Count"));

		Assert.True(Press(info.FindChild("Return")));
		Assert.Equal(origin, weapon.position);
	}

	[Fact]
	public void PlaneInfoOpensStepsAndCloses()
	{
		Open(0, 0);
		Transform info = Category("Fighter").FindChild("InfoFrame/Plane/Info");
		Assert.False(info.gameObject.activeSelf);
		Assert.True(Press(Cells("Fighter", "Plane")[0].FindChild("PlaneInfomation")));
		Assert.True(info.gameObject.activeSelf);
		// Info opens on the first of three tiers with Previous hidden. Next and Previous step the
		// count, and Back hides the frame.
		Assert.Equal("1 / 3", Text(info, "TierCount"));
		Assert.Equal("Biplane fighter", Text(info, "Name"));
		Assert.False(info.FindChild("Previous").gameObject.activeSelf);

		Assert.True(Press(info.FindChild("Next")));
		Assert.Equal("2 / 3", Text(info, "TierCount"));
		Assert.True(Press(info.FindChild("Previous")));
		Assert.Equal("1 / 3", Text(info, "TierCount"));
		Assert.True(Press(info.FindChild("Back")));
		Assert.False(info.gameObject.activeSelf);
	}
}
