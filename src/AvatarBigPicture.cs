/*
 * Each time this object is enabled, it shows the current shop character's picture on its
 * GUI3DObject, using the skin found for that character's HdPictureGroup.
 */
using UnityEngine;

public class AvatarBigPicture : MonoBehaviour
{
	private GUI3DObject obj;

	void OnEnable()
	{
        if (obj == null)
        {
            // The component is looked up once and cached, so later enables skip the lookup.
            obj = GetComponent<GUI3DObject>();
        }
		if (obj != null)
        {
            AvatarInfo info = Shop.Instance.GetCurrentCharacter();
            if (info != null)
            {
                obj.ObjectSize = Vector2.zero;
                GUI3DSkinType skinType = GUI3DGlobalParameters.Instance.GetSkinType(info.HdPictureGroup, info.HdPictureGroup);
                obj.RefreshMaterial(skinType);
                obj.RefreshUV();
            }
        }

	}



}
