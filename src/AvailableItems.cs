/*
 * Displays a badge counting the shop items that can be bought right now, and makes it bounce at
 * intervals. Refresh asks the Shop for a count scoped by Type and Tag. It writes a digit or "+"
 * into Text, or hides the GUI object when the count is zero. Refresh runs again when the component
 * is enabled and on every soft or hard cash change. Update alternates between a spring-like pop
 * driven by PoppingIn and an idle wait of TimeInterval seconds that re-arms the pop.
 */
using UnityEngine;

public class AvailableItems : MonoBehaviour 
{
	public string Type = string.Empty;
	public string Tag = string.Empty;
	[HideInInspector]
	public int Count = 0;
	public float TimeInterval = 2.0f;
	public GUI3DText Text;

	public float MaxScaleSpeed = 15.0f;
	public float MaxAcceleration = 50.0f;
	public float BounceFactor = 0.2f;
	public bool Bounce = true;

	/// <summary>
	/// speed, scale and difference are shared by Update, which seeds a new pop, and PoppingIn,
	/// which advances it frame by frame.
	/// </summary>
	private Vector3 speed = Vector3.zero;
	private Vector3 scale = Vector3.one;
	private Vector3 difference = Vector3.zero;
	/// <summary>
	/// Counts consecutive frames on which the scale ended exactly at one; reaching 5 finishes the
	/// pop.
	/// </summary>
	private int samePositionFrames = 0;
	private float timer = 0;
	private GUI3DObject guiObject;
	private float factor = 1.0f;

	private bool effectEnabled = true;

	private void Awake()
	{
		if (Text == null)
		{
			Text = GetComponentInChildren<GUI3DText>();
		}
		if (guiObject == null)
		{
			guiObject = GetComponent<GUI3DObject>();
		}

		if (GameDataBase<GameData>.Instance != null)
		{
			GameDataBase<GameData>.Instance.PlayerSoftCashChangeEvent += OnMoneyChange;
			GameDataBase<GameData>.Instance.PlayerHardCashChangeEvent += OnMoneyChange;
		}
	}

	private void OnEnable()
	{
		effectEnabled = true;

		if (guiObject != null && Text != null)
		{
			Refresh();
		}
	}

	private void OnDestroy()
	{
		if (GameDataBase<GameData>.Instance != null)
		{
			GameDataBase<GameData>.Instance.PlayerSoftCashChangeEvent -= OnMoneyChange;
			GameDataBase<GameData>.Instance.PlayerHardCashChangeEvent -= OnMoneyChange;
		}
	}

	public void Refresh()
	{
		// Without the Shop or game data, Count and visibility are left as they were.
		if (!MonoBehaviorSingletonCreate<Shop>.IsAvailable() || GameDataBase<GameData>.Instance == null)
		{
			return;
		}
		Count = 0;

		// An empty Type counts all items, Type alone counts that type, and Type plus Tag narrows
		// the count to that tag.
		if (Type == string.Empty)
		{
			Count = MonoBehaviorSingletonCreate<Shop>.Instance.CanPurchaseItemsCount();
		}
		else if (Tag == string.Empty)
		{
			Count = MonoBehaviorSingletonCreate<Shop>.Instance.CanPurchaseItemsCount(Type);
		}
		else
		{
            Count = MonoBehaviorSingletonCreate<Shop>.Instance.CanPurchaseItemsCount(Type, Tag, true, true);

        }
		if (Count == 0)
		{
			guiObject.SetVisible(false);
		}
		else
		{
			// For example, a count of 7 shows "7" and a count of 12 shows "+".
			if (Count <= 9)
			{
				Text.Text = Count.ToString();
			}
			else 
			{
				Text.Text = "+";
			}
			guiObject.SetVisible(true);
		}
	}

	private void OnMoneyChange(int money)
	{
		Refresh();
	}

	private void Update()
	{
		if (Bounce)
		{
			if (effectEnabled)
			{
				if (PoppingIn())
				{
					effectEnabled = false;
				}
			}
			else
			{
				timer += MonoBehaviorSingleton<GUI3DManager>.Instance.DeltaTime;

				if (timer >= TimeInterval)
				{
					timer = 0;

					// The pop restarts at 1.25 on x and y with an outward speed of MaxScaleSpeed.
					// PoppingIn's deceleration then pulls the scale back toward one.
					scale = Vector3.zero;
					scale.x = 1.25f;
					scale.y = 1.25f;
					scale.z = 1.0f;

					difference = Vector3.one - scale;

					speed = Vector3.one * MaxScaleSpeed * factor;
					speed.z = 0.0f;
					// Resets the visible scale until PoppingIn writes the new scale on the next
					// frame.
					guiObject.transform.localScale = Vector3.one;

					effectEnabled = true;
				}
			}
		}
	}

	private bool PoppingIn()
	{
		speed.x -= MaxAcceleration * MonoBehaviorSingleton<GUI3DManager>.Instance.DeltaTime;
		speed.y -= MaxAcceleration * MonoBehaviorSingleton<GUI3DManager>.Instance.DeltaTime;
		// With factor 1 and the default 15 speed and 50 acceleration, the outward speed reaches
		// zero after 0.3 s, and the scale then falls back toward one.
		scale += speed * MonoBehaviorSingleton<GUI3DManager>.Instance.DeltaTime * factor;
		difference = Vector3.one - scale;

		// An overshoot below one is clamped to one and the speed is reversed and damped. For
		// example, a speed of -3 becomes 0.6 with BounceFactor 0.2.
		if (scale.x < 1.0f || scale.y < 1.0f)
		{
			scale = Vector3.one;
			speed *= - BounceFactor;
			difference = Vector3.one - scale;
		}
		guiObject.transform.localScale = scale;

		// A difference of zero happens only on clamped frames, so the pop ends after five clamped
		// frames in a row.
		if (difference.sqrMagnitude <= 0.0f)
		{
			samePositionFrames++;
			if (samePositionFrames >= 5)
			{
				return true;
			}
		}
		else
		{
			samePositionFrames = 0;
		}
		return false;
	}
}
