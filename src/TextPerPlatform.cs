/*
 * Sets the attached GUI3DText from localization at Awake, using DefaultId from the XML table. When
 * QualityManager.IsNvidiaShield() returns true, ShieldId's text replaces it.
 */
using UnityEngine;

public class TextPerPlatform : MonoBehaviour
{
	public string XML = "TapToContinue";
	
	public string DefaultId = "TapToContinue";
	public string OuyaId = "TapToContinue-Ouya";
	public string ShieldId = "TapToContinue-Shield";
	
	private GUI3DText text;
	
	void Awake()
	{
		GUI3DLocalization.Instance.Load(XML);
		
		if (text == null)
			text = GetComponent<GUI3DText>();
		
		if (text != null)
		{
			// An empty XML falls back to the text component's own custom or locale table.
			if (string.IsNullOrEmpty(XML))
			{
				if (text.UseCustomXML)
					XML = text.CustomXML;
				else
					XML = text.LocaleXML;
			}
			
			text.Text = GUI3DLocalization.Instance.GetText(XML, DefaultId, "!BAD_TEXT!");
			
			string textId = null;
			
			if (QualityManager.IsNvidiaShield())
				textId = GUI3DLocalization.Instance.GetText(XML, ShieldId, "!BAD_TEXT!");
			
			if (textId != null)
				text.Text = textId;
		}
	}
}
