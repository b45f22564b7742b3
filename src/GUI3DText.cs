using UnityEngine;

/// <summary>
/// A line of interface text. Setting Number shows the number; a shadow text, when there is one,
/// shows the same text and follows the visibility. LocaleXML (or CustomXML when UseCustomXML) names
/// the localization file the text belongs to.
/// </summary>
public class GUI3DText : GUI3DObject
{
	public string text = string.Empty;
	public bool NumericField;
	public GUI3DText ShadowText;
	public string LocaleXML;
	public string CustomXML;
	public bool UseCustomXML;
	public Color textColor = Color.white;

	private int number;

	public string Text
	{
		get { return text; }
		set
		{
			text = value;
			RefreshText();
		}
	}

	public int Number
	{
		get { return number; }
		set
		{
			number = value;
			Text = value.ToString();
		}
	}

	public Color Color
	{
		get { return textColor; }
		set
		{
			textColor = value;
			RefreshText();
		}
	}

	public void SetText(string value)
	{
		Text = value;
	}

	/// <summary>
	/// Shows the current text again (and copies it to the shadow).
	/// </summary>
	public void RefreshText()
	{
		if (ShadowText != null && ShadowText != this)
		{
			ShadowText.text = text;
		}
	}

	public override void SetVisible(bool visible)
	{
		base.SetVisible(visible);
		if (ShadowText != null && ShadowText != this)
		{
			ShadowText.SetVisible(visible);
		}
	}
}
