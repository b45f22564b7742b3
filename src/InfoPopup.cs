using UnityEngine;

/// <summary>
/// Popup con icono, texto y botones Ok y cancel con paramétros flexibles.
/// </summary>
public class	InfoPopup : MonoBehaviour
{
	/// <summary>
	/// Referencia a la popup, para acceder a sus parámetros.
	/// </summary>
	private	GUI3DPopup	popup	=	null;
	
	/// <summary>
	/// Método llamado cada vez que se muestra la popup, establece los parámetros.
	/// </summary>
	void	OnEnable	()
	{
		// The component is looked up once and then reused each time the popup is enabled again.
		if(	popup	==	null)
		{	popup				=	GetComponent<GUI3DPopup>	();
		}
		
		if(popup != null)
		{
			object[]	p	=	popup.Params;
			
			// Params layout: [0] skin owner and [1] skin name, both strings, plus an optional
			// float scale at [2]; anything else leaves the icon as it is.
			if(p != null && popup.Icon != null && p.Length >= 2 && p[0] is string && p[1] is string)
			{
				string			skinOwner			= p[0] as string;
				string			skinName			= p[1] as string;
				float			iconScale			= 1.0f;		// Factor de escalado, por defecto no es necesario.
				
				// An int at [2] fails the float check and is ignored, so scales must be written as
				// float literals such as 0.5f.
				if(p.Length >= 3 && p[2] is float)
				{	iconScale					= (float)p[2];
				}

				// Establecer skin.
				GUI3DSkinType	skinType			= GUI3DGlobalParameters.Instance.GetSkinType(skinOwner, skinName);
				popup.Icon.ObjectSize		= Vector2.zero;	// Important, this way new size computed frome new skinType
				popup.Icon.RefreshMaterial(skinType);										// Aplica cambios de material (skin) del label.
								
				// Situar y escalar la imagen de la izquierda.
				if(iconScale != 1.0f)
				{	popup.Icon.ObjectSize	= new Vector2(popup.Icon.ObjectSize.x * iconScale, popup.Icon.ObjectSize.y * iconScale);
					// The second refresh applies the scaled size; doing it before the reset
					// refresh would scale the old icon's size.
					popup.Icon.RefreshMaterial(skinType, true);								// Aplica cambios de material (skin y tamaño) del label.
				}
			}
		}
	}
}
