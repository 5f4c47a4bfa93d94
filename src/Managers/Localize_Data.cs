using System.Collections.Generic;

/// <summary>
/// One localised entry: l_Text[0] is its key, then one text per language number (1 Korean, 2
/// English, 3 Russian, 4 German).
/// </summary>
[System.Serializable]
public class Localize_Data
{
	public List<string> l_Text = new List<string>();
}
