/*
 * When the panel is enabled with both references set and the character list active, it hides the
 * list and shows the type selector instead.
 */
using UnityEngine;

public class SelectCharacterPanel : MonoBehaviour
{
	public GUI3DObject Characters;

	public GUI3DObject SelectType;

	private void OnEnable()
	{
		if (this.Characters != null && this.SelectType != null)
		{
			bool activeSelf = this.Characters.gameObject.activeSelf;
			if (activeSelf)
			{
				this.Characters.gameObject.SetActive(false);
				this.SelectType.gameObject.SetActive(true);
			}
		}
	}
}
