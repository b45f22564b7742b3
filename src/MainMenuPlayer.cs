/*
 * Builds the snowboarder shown on the main menu and keeps it moving. Rebuild asks CharBuilder for
 * a new model, moves its body under this object at reduced scale, adds its materials to the
 * terrain's tint lists, points MainMenuGrimmy at it and destroys the leftover dummy. Rebuild runs
 * from Initialize, after shop equip or unequip events, and from OnQualityChanged. Update sways the
 * body each frame from a phase counter whose speed, amplitude and offset get new random targets at
 * every wrap, eased toward them with SmoothDamp.
 */
using UnityEngine;

public class MainMenuPlayer : MonoBehaviorSingleton<MainMenuPlayer>
{
	[HideInInspector] public GameObject body;
	public LoopTerrain terrain;

	public float maxDisplacement = 3f;

	public float maxOffset = 1.5f;

	private float amplitude = 1f;

	private float amplitudeTarget = 1f;

	private float amplitudeVelocity;

	private float timeMultiplier = 1f;

	private float timeMultiplierTarget = 6f;

	private float timeMultiplierVelocity;

	private float offset;

	private float offsetTarget;

	private float offsetVelocity;

	private float timeCounter;

	private int cycles;

	/// <summary>
	/// Set by OnQualityChanged so the next Rebuild replaces the model even under SHOW_ONLY_FRED and
	/// passes the flag to BuildMainMenuPlayer; Rebuild clears it afterwards.
	/// </summary>
	private bool reloadShader;

	public ParticleSystem snowfall;

	public Light dirLight;

	public Shader mainMenuShader;

	public Shader highQualityMainMenuShader;

	public Shader[] ignoredShaders;

	public GameObject backParticles;

	public GameObject frontParticles;

	public HQMaterialReplacement[] replacements;

	private Animator headAnim;

	private Animator playerAnim;

	protected override void Initialize()
	{
		Rebuild();
		MonoBehaviorSingletonCreate<Shop>.Instance.AddEquipEventListener(OnEquip);
		MonoBehaviorSingletonCreate<Shop>.Instance.AddUnequipEventListener(OnUnequip);
	}

	protected void Rebuild()
	{
		if ((bool)snowfall)
		{
			snowfall.gameObject.SetActive(QualityManager.IsAtLeastQuality(Quality.HIGH));
		}
		if ((bool)dirLight)
		{
			dirLight.gameObject.SetActive(QualityManager.IsAtLeastQuality(Quality.STANDARD));
		}
		bool flag = QualityManager.IsAtLeastQuality(Quality.STANDARD);
		for (int i = 0; i < replacements.Length; i++)
		{
			replacements[i].renderer.sharedMaterial = ((!flag) ? replacements[i].low : replacements[i].high);
		}
		if ((bool)body)
		{
			// With a body already present, SHOW_ONLY_FRED set and no pending shader reload, the
			// current model is kept and the rest of Rebuild is skipped.
			if (!reloadShader && CharBuilder.SHOW_ONLY_FRED)
			{
				return;
			}
			// The particles are moved back under this object before the old body is destroyed,
			// which detaches them from the previous snowboard.
			backParticles.transform.parent = base.transform;
			frontParticles.transform.parent = base.transform;
			backParticles.transform.localPosition = Vector3.zero;
			frontParticles.transform.localPosition = Vector3.zero;
			Object.Destroy(body);
		}
		PlayerDummy playerDummy = MonoBehaviorSingleton<CharBuilder>.Instance.BuildMainMenuPlayer(updateTexture: true, reloadShader);
		Vector3 localScale = playerDummy.body.transform.localScale;
		playerDummy.body.transform.parent = base.transform;
		playerDummy.body.transform.localPosition = Vector3.zero;
		playerDummy.body.transform.localRotation = Quaternion.identity;
		// Keeps the builder's scale and shrinks it uniformly, so (1,1,1) becomes
		// (0.444,0.444,0.444).
		playerDummy.body.transform.localScale = Vector3.Scale(localScale, Vector3.one * 0.444f);
		SetLayerRecursively(playerDummy.body.gameObject, LayerMask.NameToLayer("CharOverlay"));
		playerAnim = playerDummy.body.GetComponent<Animator>();
		headAnim = playerDummy.head.GetComponent<Animator>();

		if ((bool)backParticles)
		{
			backParticles.transform.parent = playerDummy.snowboard.transform;
			backParticles.transform.localRotation = Quaternion.Euler(Vector3.right * 330f + Vector3.up * 180f);
			backParticles.SetActive(QualityManager.GetQuality() == Quality.STANDARD);
		}
		if ((bool)frontParticles)
		{
			frontParticles.transform.parent = playerDummy.snowboard.transform;
			frontParticles.transform.localPosition = Vector3.forward * 2.2f;
			frontParticles.transform.localRotation = Quaternion.Euler(Vector3.right * 330f + Vector3.up * 180f);
			frontParticles.SetActive(QualityManager.GetQuality() == Quality.STANDARD);
		}
		body = playerDummy.body;
		reloadShader = false;
		AddMaterialsToTint(body.transform);
		MonoBehaviorSingleton<MainMenuGrimmy>.Instance.target = body;
		Object.Destroy(playerDummy.gameObject);
	}

	public void HideParticles()
	{
		if (backParticles.activeSelf)
			backParticles.SetActive(false);
		if (frontParticles.activeSelf)
			frontParticles.SetActive(false);
	}

	public void ShowParticles()
	{
		if (!backParticles.activeSelf)
			backParticles.SetActive(true);
		if (!frontParticles.activeSelf)
			frontParticles.SetActive(true);
	}

	protected void AddMaterialsToTint(Transform t)
	{
		if (!t) 
			return;

		bool highQuality = QualityManager.IsAtLeastQuality(Quality.STANDARD);

		Material material = null;

		// Particle systems and shaders listed in ignoredShaders keep their shader. Reading
		// renderer.material gives the renderer its own material instance, and that instance is
		// what gets tinted.
		if ((bool)t.gameObject.renderer && (bool)t.gameObject.renderer.sharedMaterial &&
		    !t.gameObject.GetComponent<ParticleSystem>())
		{
			material = t.gameObject.renderer.material;
			if (System.Array.IndexOf(ignoredShaders, material.shader) == -1)
			{
				material.shader = highQuality ? highQualityMainMenuShader : mainMenuShader;
			}
		}

		// Every renderer that has a material, particle systems included, goes into both terrain
		// lists. The Contains checks stop repeated rebuilds from adding the same instance twice.
		if ((bool)t.gameObject.renderer && (bool)t.gameObject.renderer.sharedMaterial)
		{
			if (material == null)
			{
				material = t.gameObject.renderer.material;
			}
			if (!terrain.sceneMaterialsToTint.Contains(material))
			{
				terrain.sceneMaterialsToTint.Add(material);
			}
			if (!terrain.creditsFGMaterials.Contains(material))
			{
				terrain.creditsFGMaterials.Add(material);
			}
		}

		for (int i = 0; i < t.childCount; i++)
		{
			AddMaterialsToTint(t.GetChild(i));
		}
	}

	public void ForceLook()
	{
		playerAnim.SetBool("reaperClose", true);
	}

	/// <summary>
	/// Rebuilds only when equipNext is false. Otherwise the model stays as it is until OnEquip
	/// runs.
	/// </summary>
	public void OnUnequip(ItemInfo item, bool equipNext)
	{
		if (!equipNext)
			Rebuild();
	}

	public void OnEquip(ItemInfo item)
	{
		Rebuild();
	}

	public void OnQualityChanged()
	{
		reloadShader = true;
		Rebuild();
	}

	public void SetLayerRecursively(GameObject go, int layer)
	{
		if (!go)
			return;
		go.layer = layer;

		foreach (Transform childTransform in go.transform)
		{
			SetLayerRecursively(childTransform.gameObject, layer);
		}
	}

	public void Update()
	{
		if (!playerAnim || !headAnim)
		{
			Debug.LogError("No animator in main menu player");
			return;
		}

		timeCounter += Time.deltaTime * timeMultiplier;

		// The counter resets to zero rather than keeping the overshoot. The speed target lies in
		// [1, 7), and the amplitude target shrinks as speed rises. With Random.value 0.5 and
		// maxDisplacement 3, a speed of 6 gives 2.5 × (1 − 6/7) ≈ 0.36, and a speed of 1 gives ≈
		// 2.14.
		if (timeCounter > 2 * Mathf.PI)
		{
			cycles++;
			timeCounter = 0;
			timeMultiplierTarget = Random.value * 6f + 1f;
			amplitudeTarget = (Random.value * maxDisplacement + 1) * (1 - timeMultiplierTarget / 7f);
			if (cycles % 5 == 0)
			{
				offsetTarget = (Random.value - 0.5f) * maxOffset;
			}
			// reaperClose is cleared on every cycle. On every third cycle with a speed target
			// above 4, it is set again with a 75% chance.
			playerAnim.SetBool("reaperClose", false);
			if (cycles % 3 == 0 && timeMultiplierTarget > 4)
			{
				playerAnim.SetBool("reaperClose", Random.value > 0.25f);
			}
		}

		timeMultiplier = MathUtils.SmoothDamp(timeMultiplier, timeMultiplierTarget, ref timeMultiplierVelocity, 0.35f);
		offset = MathUtils.SmoothDamp(offset, offsetTarget, ref offsetVelocity, 3f);
		amplitude = MathUtils.SmoothDamp(amplitude, amplitudeTarget, ref amplitudeVelocity, 0.32f);

		float offsetX = Mathf.Sin(timeCounter);
		float offsetY = Mathf.Sin(timeCounter + 0.39269908169872414f * timeMultiplier);
		float value = Mathf.Cos(timeCounter + 0.39269908169872414f * timeMultiplier);
		// At amplitude 1 the body sways ±0.2 units around offset and yaws ±12 degrees, and
		// trackRotation swings ±15.
		body.transform.localPosition = Vector3.right * (offsetX * 0.2f * amplitude + offset);
		body.transform.localRotation = Quaternion.Euler(Vector3.up * offsetY * 12f * amplitude);

		// The head look updates only on even cycles, on about one frame in ten, and only when
		// amplitude beats a random draw in [0, 4). Larger amplitudes therefore retarget the head
		// more often.
		if ((cycles % 2 == 0) && Random.value > 0.9f && amplitude > Random.value*4)
		{
			headAnim.SetFloat("lookDirection", offsetX);
		}
		playerAnim.SetFloat("trackRotation", value * amplitude * 15f);
	}

	[System.Serializable]
	public class HQMaterialReplacement
	{
		public Renderer renderer;
		public Material low;
		public Material high;
	}
}
