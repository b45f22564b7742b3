/*
 * Drives tint colours on five groups: general tinted materials, terrain, traps, character
 * materials and the skybox. Update advances a small state machine with real time, so it keeps
 * running while Time.timeScale is 0. TintSceneTowards starts a linear transition from the previous
 * targets to new ones, and SetBrightness smooths a factor that multiplies the colours.
 * enterFlashMode overlays a gradient that fades out over its length and then hands back to the
 * transition path. Every colour goes through SetColors, which writes a material only when its
 * colour differs from the last one written.
 */
using UnityEngine;

public class LightingManager : MonoBehaviorSingleton<LightingManager> {
    public Material skyboxMaterial;
    public Material[] tintedMaterials;
    public Material[] terrainMaterials;
    public Material[] trapsMaterials;
    private float timeCounter;

    private bool flashMode;
    private bool flashOnlyCharacter;
    private float flashCounter;
    private float brightnessVel;
    private float brightnessLength;

    private bool activeTransition;
    private bool brightnessMode;
    private bool brightnessOnly;
    private float deltaTime;
    private float lastTime;

    public Color DefaultCharacterTint = Color.white; //每个角色自己有颜色
    public Color DefaultColor = Color.white;
    public Color DefaultSkyboxColor = Color.gray;
    public Color DefaultTerrainColor = Color.white;
    public Color DefaultCavesColor = Color.white;
    public Color DefaultCavesSkyboxColor = Color.gray;
    public Color DefaultCavesTerrainColor = Color.white;
    public float characterAttenuation = .5f;
    public float trapsAttenuation = .5f;

    private Color characterTowardsTint = Color.white;
    private Color characterFromTint = Color.white;
    private Color characterDiff = Color.black;

    private Color skyboxTowardsTint = Color.gray;
    private Color skyboxFromTint = Color.gray;
    private Color skyboxDiff = Color.black;

    private Color colorTowardsTint = Color.white;
    private Color colorFromTint = Color.white;
    private Color colorDiff = Color.black;

    private Color terrainTowardsTint = Color.white;
    private Color terrainFromTint = Color.white;
    private Color terrainDiff = Color.black;

    private float transitionLength = 5f;

    private Gradient flashGradient = new Gradient();
    private float flashLength = 1;

    private float brightnessTarget = 1f;
    private float brightness = 1f;

    private System.Collections.Generic.List<Material> characterMaterials = new System.Collections.Generic.List<Material>();
    
    private bool tintTraps = true;

    /// <summary>
    /// These out-of-range components make the first comparison in SetColors differ, so the first
    /// call writes every group.
    /// </summary>
    private Color lastTintedColor = new Color(-1, -1, -1, -1);
    private Color lastTerrainColor = new Color(-1, -1, -1, -1);
    private Color lastTrapColor = new Color(-1, -1, -1, -1);
    private Color lastCharColor = new Color(-1, -1, -1, -1);
    private Color lastSkyboxColor = new Color(-1, -1, -1, -1);
	protected override void Initialize()
	{
		Reset();
		// Runs after Reset, so trap materials get the default tint once even when tintTraps ends
		// up false.
		tintTraps = !QualityManager.HasHighQualityShading();
	}
	public void Start()
	{
		if(MonoBehaviorSingleton<TrackManager>.Instance.MainTrackGenerator && MonoBehaviorSingleton<TrackManager>.Instance.MainTrackGenerator is DefaultTrackGenerator && (MonoBehaviorSingleton<TrackManager>.Instance.MainTrackGenerator as DefaultTrackGenerator).ActiveLocation == LocationType.IcyCaves)
		{
			DefaultColor = DefaultCavesColor;
			// With the field defaults, gray minus gray gives (0, 0, 0, 0).
			DefaultSkyboxColor = DefaultCavesSkyboxColor - Color.gray;
			DefaultTerrainColor = DefaultCavesTerrainColor;
		}
	}
	/// <summary>
	/// Restarting lastTime keeps the time spent disabled out of the first deltaTime.
	/// </summary>
	void OnEnable () {
        lastTime = Time.realtimeSinceStartup;
        deltaTime = 0;
    }

    /// <summary>
    /// Puts the materials back to the default tints when the manager is destroyed.
    /// </summary>
    protected override void Destroy () {
        Reset();
    }
    public bool IsFlashActive() {
        return flashMode;
    }

    public bool IsTransitionActive() {
        return activeTransition;
    }

    /// <summary>
    /// The other groups are passed their last written colours, so SetColors changes only the
    /// character materials.
    /// </summary>
    public void SetCharacterColor(Color c) {
        SetColors(lastTintedColor, lastTerrainColor, lastTrapColor, DefaultColor * DefaultCharacterTint * c, lastSkyboxColor);
    }

    /// <summary>
    /// Applies the defaults at once and makes each from and towards pair equal, so a later
    /// transition starts from the defaults.
    /// </summary>
    public void ResetToDefaultColors() {
        SetColors(DefaultColor * brightness, DefaultTerrainColor * brightness, DefaultColor * brightness, DefaultColor * DefaultCharacterTint * brightness, DefaultSkyboxColor * brightness);
        characterTowardsTint = DefaultColor * DefaultCharacterTint;
        skyboxTowardsTint = DefaultSkyboxColor;
        terrainTowardsTint = DefaultTerrainColor;
        colorTowardsTint = DefaultColor;

        characterFromTint = DefaultColor * DefaultCharacterTint;
        skyboxFromTint = DefaultSkyboxColor;
        terrainFromTint = DefaultTerrainColor;
        colorFromTint = DefaultColor;
    }

    public void TintSkyboxTowards(Color skybox, float transitionLength) {
        TintSceneTowards(colorTowardsTint, skybox, terrainTowardsTint, transitionLength);
    }

    public void TintSceneTowardsDefaultColors(float transitionLength) {
        TintSceneTowards(DefaultColor, DefaultSkyboxColor, DefaultTerrainColor, transitionLength, DefaultCharacterTint);
    }

    public void TintCharacter(Color color, float transitionLength) {
        TintSceneTowards(colorTowardsTint, skyboxTowardsTint, terrainTowardsTint, transitionLength, color);
    }

    public void TintSceneTowards(Color color, Color skyboxColor, Color terrainColor, float transitionLength) {
        TintSceneTowards(color, skyboxColor, terrainColor, transitionLength, characterTowardsTint);
    }

    public void TintSceneTowards(Color color, Color skyboxColor, Color terrainColor, float transitionLength, Color characterColor) {
        activeTransition = true;

        // Each from colour is the previous target, not the blend on screen, so a transition
        // started midway begins from where the earlier one was heading.
        skyboxFromTint = skyboxTowardsTint;
        skyboxTowardsTint = skyboxColor;
        skyboxDiff = skyboxTowardsTint - skyboxFromTint;

        characterFromTint = characterTowardsTint;
        characterTowardsTint = characterColor;
        characterDiff = characterTowardsTint - characterFromTint;

        terrainFromTint = terrainTowardsTint;
        terrainTowardsTint = terrainColor;
        terrainDiff = terrainTowardsTint - terrainFromTint;

        colorFromTint = colorTowardsTint;
        colorTowardsTint = color;
        colorDiff = colorTowardsTint - colorFromTint;

        this.transitionLength = transitionLength;
        timeCounter = 0;
    }

    /// <summary>
    /// With brightnessOnly false, the colour path refreshes every frame until the target is
    /// reached. With true, brightness is smoothed but reaches the colours only through a running
    /// transition or flash.
    /// </summary>
    public void SetBrightness(float brightness, float length, bool brightnessOnly = false) {
        brightnessVel = 0;
        brightnessLength = length;

        brightnessTarget = brightness;
        brightnessMode = !brightnessOnly;
        this.brightnessOnly = brightnessOnly;
    }

    public void enterFlashMode(Gradient gradient, float flashLength) {
        enterFlashMode(gradient, flashLength, false);
    }

    public void enterFlashMode(Gradient gradient, float flashLength, bool onlyCharacter) {
        flashMode = true;
        this.flashLength = flashLength;
        flashCounter = 0;
        flashGradient = gradient;
        flashOnlyCharacter = onlyCharacter;
    }

    void Update() {
        // realtimeSinceStartup ignores Time.timeScale, unlike Time.deltaTime.
        deltaTime = Time.realtimeSinceStartup - lastTime;

        if (brightnessMode || brightnessOnly) {
            brightness = MathUtils.SmoothDamp(brightness, brightnessTarget, ref brightnessVel, brightnessLength, float.MaxValue, deltaTime);
        }

        // Snaps to the target once within 0.001, which also ends a brightness-only change.
        if (Mathf.Abs(brightnessTarget - brightness) < .001f) {
            brightness = brightnessTarget;
            brightnessOnly = false;
        }

        if (flashMode) {
            flashCounter += deltaTime;

            float gradientTime = flashCounter / flashLength;
            float transitionTimer = Mathf.Clamp01(timeCounter / transitionLength);
            // The flash colour's weight falls from 1 to 0. For example, with flashLength 1 and
            // flashCounter 0.25 the flash supplies 75 percent of each colour.
            float gradientBlend = 1 - gradientTime;

            // Ending the flash sets activeTransition so the next frame's transition path rewrites
            // the plain colours.
            if (flashCounter > flashLength) {
                flashMode = false;
                flashCounter = 0;

                activeTransition = true;
            }

            Color flashColor1 = flashGradient.Evaluate(gradientTime);

            Color currentColor = (colorFromTint + colorDiff * transitionTimer) * brightness;
            Color currentTerrainColor = (terrainFromTint + terrainDiff * transitionTimer) * brightness;
            Color currentSkyboxColor = (skyboxFromTint + skyboxDiff * transitionTimer) * brightness;

            // The scene colour is pulled toward white by characterAttenuation and then multiplied
            // by the flash colour. With attenuation 0.5, a 0.2 channel becomes 0.6 before the
            // multiply.
            Color currentCharacterColor = (currentColor * (1 - characterAttenuation) + Color.white * characterAttenuation) * flashColor1;

			Color currentTrapColor = currentColor * (1 - trapsAttenuation) + Color.white * trapsAttenuation;

            currentSkyboxColor = currentSkyboxColor * (1 - gradientBlend) + flashColor1 * gradientBlend;
            currentTerrainColor = currentTerrainColor * (1 - gradientBlend) + flashColor1 * gradientBlend;
            currentColor = currentColor * (1 - gradientBlend) + flashColor1 * gradientBlend;

            // With onlyCharacter set, every group but the skybox is given its last written colour,
            // so only the skybox shows the flash.
            if (!flashOnlyCharacter) {
                SetColors(currentColor, currentTerrainColor, currentTrapColor, currentCharacterColor, currentSkyboxColor);
            } else {
                SetColors(lastTintedColor, lastTerrainColor, lastTrapColor, lastCharColor, currentSkyboxColor);
            }
        } else if (activeTransition || brightnessMode) {
            // timeCounter advances only here, so a flash holds any running transition where it is.
            timeCounter += deltaTime;

            if (timeCounter > transitionLength) {
                timeCounter = transitionLength;
                activeTransition = false;
            }

            if (Mathf.Abs(brightnessTarget - brightness) < .001f) {
                brightness = brightnessTarget;
                brightnessMode = false;
            }

            // When only brightness is changing, the finished targets are used in full.
            float transitionTimer = activeTransition ? Mathf.Clamp01(timeCounter / transitionLength) : 1;

            Color currentColor = (colorFromTint + colorDiff * transitionTimer) * brightness;
            Color currentTerrainColor = (terrainFromTint + terrainDiff * transitionTimer) * brightness;
            Color currentSkyboxColor = (skyboxFromTint + skyboxDiff * transitionTimer) * brightness;
            Color currentCharacterColor = (characterFromTint + characterDiff * transitionTimer) * brightness;

            Color currentTrapColor = currentColor * (1 - trapsAttenuation) + Color.white * trapsAttenuation;

            // Dividing by brightness strips it from the scene colour before attenuation, because
            // currentCharacterColor already carries it. For example, with brightness 0.5 and white
            // tints the character ends at 0.5.
            currentCharacterColor = (currentColor / brightness * (1 - characterAttenuation) + Color.white * characterAttenuation) * currentCharacterColor;

            SetColors(currentColor, currentTerrainColor, currentTrapColor, currentCharacterColor, currentSkyboxColor);
        }

        lastTime = Time.realtimeSinceStartup;
    }

    public void Reset() {
        activeTransition = false;
        flashMode = false;
        brightnessMode = false;
        brightnessOnly = false;
        brightness = 1f;

        ResetToDefaultColors();
    }

    public void ClearCharacterMaterials() {
        characterMaterials.Clear();
    }

    /// <summary>
    /// Materials already in the tinted, terrain or trap arrays are refused so that one material is
    /// not driven by two groups. Only materials with a _TintColor property are kept, each once.
    /// </summary>
    public void AddCharacterMaterial(Material material) {
        if (System.Array.IndexOf(tintedMaterials, material) >= 0 || System.Array.IndexOf(terrainMaterials, material) >= 0 || System.Array.IndexOf(trapsMaterials, material) >= 0) {
            Debug.LogWarning("LightingManager.AddMaterial(): Ignoring material " + material);
            return;
        }

        if (material.HasProperty("_TintColor") && !characterMaterials.Contains(material)) {
            characterMaterials.Add(material);
        }
    }

    private void SetColors(Color tintedColor, Color terrainColor, Color trapColor, Color charColor, Color skyboxColor) {
        if (lastTintedColor != tintedColor) {
            lastTintedColor = tintedColor;
            for (int i = 0; i < tintedMaterials.Length; i++) {
                tintedMaterials[i].SetColor("_TintColor", tintedColor);
            }
        }

        if (lastTerrainColor != terrainColor) {
            lastTerrainColor = terrainColor;
            for (int i = 0; i < terrainMaterials.Length; i++) {
                terrainMaterials[i].SetColor("_TintColor", terrainColor);
            }
        }

        // tintTraps is false under high quality shading, so trap materials are then left alone.
        if (lastTrapColor != trapColor && tintTraps) {
            lastTrapColor = trapColor;
            for (int i = 0; i < trapsMaterials.Length; i++) {
                trapsMaterials[i].SetColor("_TintColor", trapColor);
            }
        }

        if (lastCharColor != charColor) {
            lastCharColor = charColor;
            for (int i = 0; i < characterMaterials.Count; i++) {
                characterMaterials[i].SetColor("_TintColor", charColor);
            }
        }

        // The skybox shader takes its colour from _Tint, not _TintColor.
        if (lastSkyboxColor != skyboxColor) {
            lastSkyboxColor = skyboxColor;
            skyboxMaterial.SetColor("_Tint", skyboxColor);
        }
    }
}
