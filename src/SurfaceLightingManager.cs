/*
 * Swaps the shader on each configured material to the variant for the current quality level and
 * sets that material's texture parameters. When the manager is destroyed, it reverts the materials
 * to their low shader. Start applies the swap unless the introduction is running, in which case
 * LoadSelectedQualityShaders has to be called later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SurfaceLightingManager : MonoBehaviorSingleton<SurfaceLightingManager>
{
    [Serializable]
    public class ShaderReplacement
    {
        public Material material;
        public Shader ultraShader;
        public Shader highShader;
        public Shader standardShader;
        public Shader lowShader;
        public Texture brdfTexture;
        public Texture bumpTexture;
        public Vector2 bumpScale;
    }

    public List<ShaderReplacement> parameters;

    public void Start()
    {
        if (!IntroductionManager.Instance.IsIntroductionActive())
        {
            LoadSelectedQualityShaders();
        }
    }

    #region Public

    public void LoadSelectedQualityShaders()
    {
        // High-quality shading switches the follow camera to forward rendering before the shaders
        // are swapped.
        if (QualityManager.HasHighQualityShading() && CameraFollowPlayer.IsAvailable())
        {
            CameraFollowPlayer.Instance.camera.renderingPath = RenderingPath.Forward;
        }

        SwitchMaterialShaders();
    }

    #endregion

    protected void SwitchMaterialShaders()
    {
        Quality qualitySetting = QualityManager.GetQuality();

        for (int i = 0; i < parameters.Count; i++)
        {
            ShaderReplacement param = parameters[i];
            switch (qualitySetting)
            {
                case Quality.ULTRA:
                    param.material.shader = param.ultraShader;
                    break;

                case Quality.HIGH:
                    param.material.shader = param.highShader;
                    break;

                case Quality.STANDARD:
                    param.material.shader = param.standardShader;
                    break;

                case Quality.LOW:
                    param.material.shader = param.lowShader;
                    break;

                // Any other quality value falls back to the low shader.
                default:
                    param.material.shader = param.lowShader;
                    break;
            }

			param.material.SetFloat("_TexContribution", 0.0f);

			// Checked after the swap, so whether the BRDF and bump textures are set depends on the
			// shader just chosen.
			if (param.material.HasProperty("_BRDFTex")) {
				param.material.SetTexture ("_BRDFTex", param.brdfTexture);
			}

			if (param.material.HasProperty("_BumpMap")) {
				param.material.SetTexture ("_BumpMap", param.bumpTexture);
				param.material.SetTextureScale ("_BumpMap", param.bumpScale);
			}
        }
    }

    protected void ResetMaterialShaders()
    {
        for (int i = 0; i < parameters.Count; i++)
        {
            ShaderReplacement param = parameters[i];
            // A material without a low shader keeps its current shader, and _TexContribution is
            // reset either way.
            if (param.lowShader != null)
            {
                param.material.shader = param.lowShader;
            }
			param.material.SetFloat("_TexContribution", 0.0f);
        }
    }

    protected override void Destroy()
    {
        ResetMaterialShaders();
    }
}
