using UnityEngine;

/// <summary>
/// The plain page slider that PageSliderItem views point back to; the game drives it through its
/// items only.
/// </summary>
public class GUI3DPageSlider : MonoBehaviour
{
}
