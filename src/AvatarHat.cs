/*
 * Holds low and high quality hat materials and the renderers they apply to, with no logic.
 */
using System.Collections.Generic;
using UnityEngine;

public class AvatarHat : MonoBehaviour
{
	public Material lowQualityMaterial;

	public Material highQualityMaterial;

	public List<Renderer> renderers;
}
