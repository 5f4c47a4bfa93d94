/*
 * Keeps an NGUI UILabel's text in step with a localization key, re-rendering when the language
 * option or the substitution inputs change. Each Update, Refresh loads the key's per-language
 * texts while no language has been resolved yet. It then maps the option language to a list index
 * and rebuilds the text if a change was flagged. The rebuild picks the language's string and fills
 * its placeholders, either from one attached data object (ability, buff, boss, medal or plane
 * status) or from the replace pairs and the single replace text. The SetKey overloads set the key
 * and these inputs and flag the rebuild.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// One old/new substitution pair; the struct's default Equals compares both strings, which is what
/// SetKey's list comparison relies on.
/// </summary>
public struct ReplaceText
{
	public string _OldT, _NewT;

	public void SetData(string oldT, string newT)
	{
		_OldT = oldT;
		_NewT = newT;
	}

	public void SetData(ReplaceText rT)
	{
		_OldT = rT._OldT;
		_NewT = rT._NewT;
	}
}

public class Localization_Method : MonoBehaviour {
	/// <summary>
	/// 0 means not yet resolved; LocalizeNum sets it to 1–4, and it is then used as an index into
	/// l_Text.
	/// </summary>
	private int _LanguageNum = 0;
	public string _Key = string.Empty;
	private string _ReplaceText = string.Empty;
	private List<ReplaceText> l_RT = new List<ReplaceText>();
	private List<string> l_Text = new List<string>();
	/// <summary>
	/// Cached entry index from the manager; -1 means the next GetLocalize looks the key up again.
	/// </summary>
	public int _SelectLocalizeListNum = -1;
	public UILabel _TextL;
	private bool _IsChange;


	private AbilityContainer _AbilityContainer;
	private List<string> l_NextAbility = new List<string>();

	private Buff_Data _BuffData;
	private int _BuffLevel;

	private BossEncounter_Data _BossEncounterData;

	private MedalContainer _MedalContainer;
	private bool _MedalStatusType;

	private PlaneCustomStatus_Data _PlaneCustomStatusData;
	private int _EliteBonusStatus;

	public void SetColor(Color color)
	{
		if (_TextL == null)
		{
			_TextL = GetComponent<UILabel>();
		}
		_TextL.color = color;
	}

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		Refresh();
	}

	void Refresh()
	{
		if (Localization_Manager._Localization_Manager == null)
			return;

		if (_TextL == null)
		{
			_TextL = GetComponent<UILabel>();
		}

		// The text list is loaded only while the language index is still 0; after that, SetKey is
		// what reloads it.
		if (_LanguageNum == 0)
		{
			GetLocalize();
		}

		LocalizeNum();

		if (_IsChange)
		{
			SetLocalize();
		}
	}

	public void LocalizeNum()
	{
		int _NewLanguageNum = 0;

		switch (Option_Manager._Option_Manager._Option_Data._Language)
		{
			// Languages not listed fall back to index 2, the same one English uses.
			default:
				_NewLanguageNum = 2;
				break;
			case SystemLanguage.Korean:
				_NewLanguageNum = 1;
				break;
			case SystemLanguage.English:
				_NewLanguageNum = 2;
				break;
			case SystemLanguage.Russian:
				_NewLanguageNum = 3;
				break;
			case SystemLanguage.German:
				_NewLanguageNum = 4;
				break;
		}

		// A rebuild is flagged only when the mapped index actually changes.
		if (_LanguageNum == _NewLanguageNum)
			return;

		_LanguageNum = _NewLanguageNum;
		_IsChange = true;
	}

	public void ResetLocalizeListNum()
	{
		_SelectLocalizeListNum = -1;
	}

	public void GetLocalize()
	{
		if (_TextL == null)
		{
			_TextL = GetComponent<UILabel>();
		}

		if (_Key.Equals(string.Empty) || _Key.Equals("None"))
			return;

		// A negative cached index triggers a lookup; if the lookup also fails, the raw key is
		// shown and no text is loaded.
		if (_SelectLocalizeListNum < 0)
		{
			_SelectLocalizeListNum = Localization_Manager._Localization_Manager.SetLocalizeData(_Key);
			if (_SelectLocalizeListNum < 0)
			{
				_TextL.text = _Key;
				return;
			}
		}

		Localize_Data localizeData = Localization_Manager._Localization_Manager.SetLocalizeData(_SelectLocalizeListNum, _Key);
		l_Text.Clear();
		for (int i = 0, max = localizeData.l_Text.Count; i < max; ++i)
		{
			l_Text.Add(localizeData.l_Text[i]);
		}

		// An entry with no texts leaves the label showing the raw key.
		if (l_Text.Count == 0)
		{
			_TextL.text = _Key;
		}
	}

	public string GetList()
	{
		// l_Text must hold more entries than the language index; with Russian mapped to 3, it
		// needs at least 4.
		if (l_Text.Count > 0 && _LanguageNum >= 0)
		{
			return SetText(new StringBuilder(l_Text[_LanguageNum])).ToString();
		}

		return string.Empty;
	}

	public void SetLocalize()
	{
		_IsChange = false;

		StringBuilder sB = new StringBuilder();
		if (l_Text.Count > 0)
		{
			sB.Append(GetList());

			// Only one data source is used: a new key clears the ones attached before, so it is the
			// last one attached.
			if (_AbilityContainer != null)
			{
				sB = SetText(_AbilityContainer, sB);
			}
			else if (_BuffData != null)
			{
				sB = SetText(_BuffData, _BuffLevel, sB);
			}
			else if (_BossEncounterData != null)
			{
				sB = SetText(_BossEncounterData, sB);
			}
			else if (_MedalContainer != null)
			{
				sB = SetText(_MedalContainer, _MedalStatusType, sB);
			}
			else if (_PlaneCustomStatusData != null)
			{
				sB = SetText(_PlaneCustomStatusData, _EliteBonusStatus, sB);
			}
			else
			{
				sB = SetText(sB);
			}
		}
		else
		{
			// With no text loaded, the label is left as it is, unless the key is empty, in which
			// case it is cleared.
			if (_Key.Equals(string.Empty))
			{
				SetEmpty();
			}
			return;
		}
		_TextL.text = sB.ToString();
	}

	public void SetEmpty()
	{
		if (_TextL == null)
		{
			_TextL = GetComponent<UILabel>();
		}

		_TextL.text = string.Empty;
	}

	public void SetKey(string key)
	{
		if (_TextL == null)
		{
			_TextL = GetComponent<UILabel>();
		}

		if (_Key.Equals(key))
			return;

		_Key = key;
		// All data sources are cleared, so the one attached by the calling overload afterwards is
		// the only one set.
		_AbilityContainer = null;
		_BuffData = null;
		_BossEncounterData = null;
		_MedalContainer = null;
		_PlaneCustomStatusData = null;
		GetLocalize();
		_IsChange = true;
	}

	public void SetKey(string key, string replaceText)
	{
		SetKey(key);

		if (_ReplaceText.Equals(replaceText))
			return;

		_ReplaceText = replaceText;
		_IsChange = true;
	}

	public void SetKey(string key, List<ReplaceText> l_RT)
	{
		SetKey(key);

		bool _IsDifferent = false;

		// Only when the lists differ is the copy stored and a refresh requested.
		if (this.l_RT.Count != l_RT.Count)
		{
			_IsDifferent = true;
		}
		else
		{
			for (int i = 0, max = l_RT.Count; i < max; ++i)
			{
				if (this.l_RT[i].Equals(l_RT[i]))
					continue;

				_IsDifferent = true;
				break;
			}
		}

		if (!_IsDifferent)
			return;

		// Copied into this object's own list, so later changes to the caller's list do not alter
		// stored pairs.
		this.l_RT.Clear();
		for (int i = 0, max = l_RT.Count; i < max; ++i)
		{
			ReplaceText _RT = new ReplaceText();
			_RT.SetData(l_RT[i]);
			this.l_RT.Add(_RT);
		}

		_IsChange = true;
	}

	StringBuilder SetText(StringBuilder sB)
	{
		// Order matters here. Custom pairs run first; then #Color and %CV become <#T>, and <#T>
		// becomes _ReplaceText, so all three markers end as that text. "Deal %CV dmg" with "50"
		// yields "Deal 50 dmg".
		for (int i = 0, max = l_RT.Count; i < max; ++i)
		{
			sB.Replace(l_RT[i]._OldT, l_RT[i]._NewT);
		}
		sB.Replace("#Color", "<#T>");
		sB.Replace("%CV", "<#T>");
		sB.Replace("<#T>", _ReplaceText);
		sB.Replace("<#S>", " ");
		sB.Replace("<#N>", "\n");

		return sB;
	}

	public void SetKey(AbilityContainer data)
	{
		SetKey(data._SkillData._DescriptionIndex);
		this._AbilityContainer = data;
		_IsChange = true;
	}

	StringBuilder SetText(AbilityContainer data, StringBuilder sB)
	{
		// "NV1" is replaced before "V1" so the V1 replacement cannot consume the V1 inside NV1.
		sB.Replace("CV", data._SkillData._ConditionValue.ToString());

		// Below max level, NV1 becomes the next-level line with value StatusValue[0] + increase ×
		// level, and V1 shows the current level's StatusValue[0] + increase × (level − 1). With
		// base 10, increase 5 and level 2, that gives 20 and 15; at level 0, V1 is blanked.
		if (data._SkillLevel < data._SkillData._MaxCount)
		{
			// The next-level template list is fetched once and reused for later rebuilds.
			if (l_NextAbility.Count == 0)
			{
				int _N = Localization_Manager._Localization_Manager.SetLocalizeData("UI_ACADEMY_TEXT_01");
				l_NextAbility = Localization_Manager._Localization_Manager.SetLocalizeData(_N, "UI_ACADEMY_TEXT_01").l_Text;
			}
			StringBuilder _SBNS = new StringBuilder(l_NextAbility[_LanguageNum]);
			float _NewValue = data._SkillData._StatusValue[0] + data._SkillData._InceaseValue * (data._SkillLevel);
			_SBNS.Replace("<#T>", _NewValue.ToString());
			sB.Replace("NV1", _SBNS.ToString());
		}
		else
		{
			sB.Replace("NV1", string.Empty);
		}

		if (data._SkillLevel == 0)
		{
			sB.Replace("V1", string.Empty);
		}
		else
		{
			float _OldValue = data._SkillData._StatusValue[0] + data._SkillData._InceaseValue * (data._SkillLevel - 1);
			sB.Replace("V1", _OldValue.ToString());
		}

		StringBuilder _SBT = new StringBuilder(data._SkillData._StatusValue[1].ToString());
		_SBT.Append(data._SkillData._Unit);
		sB.Replace("V2", _SBT.ToString());
		// Effect time is divided by 60, so 300 shows as 5.
		sB.Replace("^ET", (data._SkillData._EffectTime / 60.0f).ToString());

		sB.Replace("<#N>", "\n");

		return sB;
	}

	public void SetKey(Buff_Data data, int level)
	{
		SetKey(data._EffectDescriptionIndex);
		this._BuffData = data;
		this._BuffLevel = level;
		_IsChange = true;
	}
	StringBuilder SetText(Buff_Data data, int level, StringBuilder sB)
	{
		// The buff level is used directly as an index into a_EffectValue.
		sB.Replace("V1", data.a_EffectValue[level].ToString());
		sB.Replace("<#N>", "\n");
		return sB;
	}

	public void SetKey(BossEncounter_Data data)
	{
		SetKey(data._EffectDescriptionIndex);
		this._BossEncounterData = data;
		_IsChange = true;
	}
	StringBuilder SetText(BossEncounter_Data data, StringBuilder sB)
	{
		sB.Replace("V1", data._EffectValue01.ToString());
		sB.Replace("<#N>", "\n");
		return sB;
	}

	public void SetKey(MedalContainer data, bool type)
	{
		SetKey(data._Medal_Data._EffectDescriptionIndex);
		this._MedalContainer = data;
		this._MedalStatusType = type;
		_IsChange = true;
	}

	StringBuilder SetText(MedalContainer data, bool type, StringBuilder sB)
	{
		if (!data._Medal_Data._Unit.Equals("None"))
		{
			// The medal level is converted to a list index by subtracting one, held within the
			// list.
			sB.Replace("<SV>", data._Medal_Data.l_MedalStatusValue[Mathf.Clamp(data._Medal_DataLevel - 1, 0, data._Medal_Data.l_MedalStatusValue.Count - 1)].ToString());
		}
		// type selects whether <#N> becomes a line break or a space.
		if (type)
		{
			sB.Replace("<#N>", "\n");
		}
		else
		{
			sB.Replace("<#N>", " ");
		}
		
		return sB;
	}

	public void SetKey(PlaneCustomStatus_Data data, int _EliteBonusStatus)
	{
		SetKey(data._NameIndex);
		this._PlaneCustomStatusData = data;
		this._EliteBonusStatus = _EliteBonusStatus;
		_IsChange = true;
	}

	StringBuilder SetText(PlaneCustomStatus_Data data, int _EliteBonusStatus, StringBuilder sB)
	{
		if (l_Text.Count == 0)
		{
			return new StringBuilder("None");
		}
		// "NXR" is replaced first because both "NR" and "XR" occur inside it.
		sB.Replace("NXR", _EliteBonusStatus.ToString());
		sB.Replace("NR", data._MinStatusRange.ToString());
		sB.Replace("XR", data._MaxStatusRange.ToString());
		return sB;
	}
}
