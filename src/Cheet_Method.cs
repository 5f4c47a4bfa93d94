/*
 * Draws an on-screen IMGUI debug panel whose buttons write directly into the game data held by
 * Load_Manager's static instance. Nothing is drawn while uiView is false. When drawing, the swap
 * flag picks one of two button pages, and a button drawn on both pages flips swap to move between
 * them.
 */
using UnityEngine;

public class Cheet_Method : MonoBehaviour {
	/// <summary>
	/// Gates all drawing: while false, OnGUI returns before any button is laid out or checked for
	/// clicks.
	/// </summary>
	private bool uiView;
	/// <summary>
	/// Selects the page: true shows the intimacy and resource page, false shows the war-situation
	/// and stage page; it starts false, so the stage page comes first.
	/// </summary>
	private bool swap;

	// Use this for initialization
	void Start () {
	
	}

	void OnGUI() {
		if (!uiView)
			return;

		// Every button sits on a grid a fifth of the screen wide and a twentieth high, offset 110
		// px from the left and 10 px from the top. Column c starts at x = 110 + c·width/5 and row
		// r at y = 10 + r·height/20; on 1920×1080 a button is 384×54, and column 1, row 2 lands at
		// (494, 118).
		float width = Screen.width, height = Screen.height;

		if (swap)
		{
			// Rows 2 to 6 each step one l_Intimacy entry, indexes 0 to 4 in order, by 2.5; column
			// 0 adds and column 1 subtracts, with no clamping applied here.
			if (GUI.Button(new Rect(110.0f + width / 5.0f * 0.0f, 10.0f + height / 20.0f * 2.0f, width / 5.0f, height / 20.0f), "소블 +2.5"))
			{
				Load_Manager._Load_Manager._LocalGame_Data._DiplomacyContainer.l_Intimacy[0] += 2.5f;
			}
			if (GUI.Button(new Rect(110.0f + width / 5.0f * 1.0f, 10.0f + height / 20.0f * 2.0f, width / 5.0f, height / 20.0f), "소블 -2.5"))
			{
				Load_Manager._Load_Manager._LocalGame_Data._DiplomacyContainer.l_Intimacy[0] -= 2.5f;
			}
			if (GUI.Button(new Rect(110.0f + width / 5.0f * 0.0f, 10.0f + height / 20.0f * 3.0f, width / 5.0f, height / 20.0f), "보크 +2.5"))
			{
				Load_Manager._Load_Manager._LocalGame_Data._DiplomacyContainer.l_Intimacy[1] += 2.5f;
			}
			if (GUI.Button(new Rect(110.0f + width / 5.0f * 1.0f, 10.0f + height / 20.0f * 3.0f, width / 5.0f, height / 20.0f), "보크 -2.5"))
			{
				Load_Manager._Load_Manager._LocalGame_Data._DiplomacyContainer.l_Intimacy[1] -= 2.5f;
			}
			if (GUI.Button(new Rect(110.0f + width / 5.0f * 0.0f, 10.0f + height / 20.0f * 4.0f, width / 5.0f, height / 20.0f), "도르 +2.5"))
			{
				Load_Manager._Load_Manager._LocalGame_Data._DiplomacyContainer.l_Intimacy[2] += 2.5f;
			}
			if (GUI.Button(new Rect(110.0f + width / 5.0f * 1.0f, 10.0f + height / 20.0f * 4.0f, width / 5.0f, height / 20.0f), "도르 -2.5"))
			{
				Load_Manager._Load_Manager._LocalGame_Data._DiplomacyContainer.l_Intimacy[2] -= 2.5f;
			}
			if (GUI.Button(new Rect(110.0f + width / 5.0f * 0.0f, 10.0f + height / 20.0f * 5.0f, width / 5.0f, height / 20.0f), "데모 +2.5"))
			{
				Load_Manager._Load_Manager._LocalGame_Data._DiplomacyContainer.l_Intimacy[3] += 2.5f;
			}
			if (GUI.Button(new Rect(110.0f + width / 5.0f * 1.0f, 10.0f + height / 20.0f * 5.0f, width / 5.0f, height / 20.0f), "데모 -2.5"))
			{
				Load_Manager._Load_Manager._LocalGame_Data._DiplomacyContainer.l_Intimacy[3] -= 2.5f;
			}
			if (GUI.Button(new Rect(110.0f + width / 5.0f * 0.0f, 10.0f + height / 20.0f * 6.0f, width / 5.0f, height / 20.0f), "프랑 +2.5"))
			{
				Load_Manager._Load_Manager._LocalGame_Data._DiplomacyContainer.l_Intimacy[4] += 2.5f;
			}
			if (GUI.Button(new Rect(110.0f + width / 5.0f * 1.0f, 10.0f + height / 20.0f * 6.0f, width / 5.0f, height / 20.0f), "프랑 -2.5"))
			{
				Load_Manager._Load_Manager._LocalGame_Data._DiplomacyContainer.l_Intimacy[4] -= 2.5f;
			}

			if (GUI.Button(new Rect(110.0f + width / 5.0f * 0.0f, 10.0f + height / 20.0f * 0.0f, width / 5.0f, height / 20.0f), "Diplomacy"))
			{
				// Row 0 of this page grants policy points, adds to four resource counters at once,
				// and sets the daily-data dates back.
				Load_Manager._Load_Manager._LocalGame_Data._DiplomacyContainer._PolicyPointMD.Plus(20);
			}
			if (GUI.Button(new Rect(110.0f + width / 5.0f * 1.0f, 10.0f + height / 20.0f * 0.0f, width / 5.0f, height / 20.0f), "Money"))
			{
				Load_Manager._Load_Manager._LocalGame_Data._OrderMD.Plus(10000);
				Load_Manager._Load_Manager._LocalGame_Data._BudgetMD.Plus(1000000000);
				Load_Manager._Load_Manager._LocalGame_Data._FameMD.Plus(10000);
				Load_Manager._Load_Manager._LocalGame_Data._QuestPointMD.Plus(1000);
			}
			if (GUI.Button(new Rect(110.0f + width / 5.0f * 2.0f, 10.0f + height / 20.0f * 0.0f, width / 5.0f, height / 20.0f), "DayBack"))
			{
				// Writes the same fixed past date into the last-date field of both the daily
				// reward data and the daily quest data.
				Load_Manager._Load_Manager._LocalGame_Data._DayOnceReward_Data._LastDate = new System.DateTime(2017, 3, 31);
				Load_Manager._Load_Manager._LocalGame_Data._DayOnceQuest_Data._LastDate = new System.DateTime(2017, 3, 31);
			}
		}
		else
		{
			if (GUI.Button(new Rect(110.0f + width / 5.0f * 1.0f, 10.0f + height / 20.0f * 0.0f, width / 5.0f, height / 20.0f), "Situation Max"))
			{
				Load_Manager._Load_Manager._LocalGame_Data._WarSituation = 100.0f;
			}
			if (GUI.Button(new Rect(110.0f + width / 5.0f * 2.0f, 10.0f + height / 20.0f * 0.0f, width / 5.0f, height / 20.0f), "Next Stage"))
			{
				Load_Manager._Load_Manager._LocalGame_Data.NextStage();
				Load_Manager._Load_Manager.SaveGameData();
				UI_Manager._UI_Manager.FadeInUI();
			}
		}

		// Drawn outside both branches, in column 3 of row 0, so the page toggle is present
		// whichever page is showing.
		if (GUI.Button(new Rect(110.0f + width / 5.0f * 3.0f, 10.0f + height / 20.0f * 0.0f, width / 5.0f, height / 20.0f), "Swap Button"))
		{
			swap = !swap;
		}
	}
}
