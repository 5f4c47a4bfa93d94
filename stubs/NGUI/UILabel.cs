// Stands in for NGUI's UILabel: a text widget holding its text.
public class UILabel : UIWidget
{
	public string text = string.Empty;
}
