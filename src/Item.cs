using UnityEngine;

/// <summary>
/// A thing placed on the track (coin, trap, pickup, ...). The avatar finds it on the collider it
/// hits (or on that collider's parent or grandparent) and reads its settings; they are set on the
/// object, as for a prefab.
/// </summary>
public class Item : MonoBehaviour
{
	/// <summary>
	/// Id of the item in the item table; the bonus display tells fruits apart by it.
	/// </summary>
	public string itemId = string.Empty;

	public ItemType itemType;

	/// <summary>
	/// True when the avatar smashes the item instead of being stopped by it.
	/// </summary>
	public bool destroyableByAvatar;

	/// <summary>
	/// Passed to the avatar's Kill when the item kills it; 0 means no dismemberment.
	/// </summary>
	public int maxDismemberment = 1;

	/// <summary>
	/// Points that a points pickup (treasure, fruit, cake, chicken, special) gives, before the
	/// score multiplier.
	/// </summary>
	public int points = 1000;

	/// <summary>
	/// Seconds and speed of the warp that a warp pickup starts.
	/// </summary>
	public float warpDuration = 3f;

	public float warpSpeed = 60f;

	private NpcType npcType;

	/// <summary>
	/// A trap or an NPC counts once, however long the avatar touches it; an NPC passed untouched
	/// is reported once.
	/// </summary>
	private bool counted;

	public void Start()
	{
		// A breakable item whose id names an NPC (penguin, eskimo) is that NPC.
		if (itemType == ItemType.Breakable && !System.Enum.TryParse(itemId, true, out npcType))
		{
			npcType = NpcType.None;
		}
	}

	/// <summary>
	/// An NPC the player leaves behind untouched is reported as passed; a trap, once, as a near miss
	/// when he passed close to it (PlayerAvatarAdrenaline).
	/// </summary>
	public void Update()
	{
		if ((npcType == NpcType.None && itemType != ItemType.Trap) || counted || !CharHelper.Available)
		{
			return;
		}
		PlayerAvatar player = CharHelper.GetAvatar();
		if (player.Alive && Vector3.Dot(transform.position - player.trans.position, player.trans.forward) < -2f)
		{
			counted = true;
			if (itemType == ItemType.Trap)
			{
				player.adrenaline.TrapPassed(this);
				return;
			}
			MissionEventFactory.DispatchNpcBehindEvent(npcType);
		}
	}

	/// <summary>
	/// The avatar touched the item. A pickup gives the avatar what it holds, sounds (for the
	/// player), is reported as collected and disappears; an NPC is knocked down and disappears; a
	/// trap is counted as triggered; anything else stays (the avatar itself handles damage).
	/// </summary>
	public void HitByAvatar(Avatar avatar, Collider collider)
	{
		SndIdInGame? sound = null;
		switch (itemType)
		{
		case ItemType.Coin:
			avatar.AddSkullies(1, avatar.physics.IsOnFloor() ? PickupLocationType.Floor : PickupLocationType.Air);
			sound = SndIdInGame.SND_PICKUP_SKULLY;
			break;
		case ItemType.Buck:
			avatar.flags.collectedBucks++;
			sound = SndIdInGame.SND_PICKUP_BUCK;
			break;
		case ItemType.Life:
			avatar.inventory.AddLife();
			avatar.flags.collectedLifes++;
			avatar.flags.CatchLivesAll++;
			sound = SndIdInGame.SND_PICKUP_LIFE;
			break;
		case ItemType.Shield:
			avatar.inventory.AddShield();
			avatar.flags.collectedShields++;
			sound = SndIdInGame.SND_PICKUP_SHIELD;
			break;
		case ItemType.MysteryBox:
			avatar.flags.collectedMysteryBoxes++;
			sound = SndIdInGame.SND_PICKUP_MYSTERY_BOX;
			break;
		case ItemType.Fuel:
			if (avatar.ActiveVehicle != null)
			{
				avatar.ActiveVehicle.Refuel();
			}
			break;
		case ItemType.Treasure:
			avatar.flags.CollectTreasures++;
			avatar.flags.CollectTreasuresLife++;
			AddPoints(avatar);
			sound = SndIdInGame.SND_PICKUP_TREASURE;
			break;
		case ItemType.Fruit:
			avatar.flags.GetFruitsAll++;
			avatar.flags.collectedFood++;
			AddPoints(avatar);
			if (avatar.IsPlayer)
			{
				MissionMonthDayManager.Fruit_Count++;
				MissionMonthDayManager.Instance.ShowChange("Fruit_Count");
				MissionMonthDayManager.SaveData();
			}
			break;
		case ItemType.Cake:
			avatar.flags.GetCakesAll++;
			avatar.flags.collectedFood++;
			AddPoints(avatar);
			break;
		case ItemType.Chicken:
			avatar.flags.collectedFood++;
			AddPoints(avatar);
			break;
		case ItemType.Special:
			AddPoints(avatar);
			break;
		case ItemType.Nitro:
			avatar.flags.nitroFuel = AvatarFlags.MAX_NITRO_FUEL;
			break;
		case ItemType.Warp:
			avatar.flags.WarpHit(warpDuration, warpSpeed, false);
			break;
		case ItemType.Trap:
			// What a trap kills with (Avatar.Kill takes it from the flags): a rock strikes a blunt blow.
			avatar.flags.deathType = AvatarDeathType.BluntImpact;
			if (!counted)
			{
				counted = true;
				Spear.CountTrap(avatar);
			}
			return;
		case ItemType.Breakable:
			if (npcType != NpcType.None && !counted)
			{
				HitNpc(avatar);
			}
			return;
		default:
			return;
		}
		if (sound.HasValue && avatar.IsPlayer)
		{
			MonoBehaviorSingleton<SoundManager>.Instance.PlayFx(sound.Value);
		}
		MissionEventFactory.DispatchItemCollectedEvent(this);
		base.gameObject.SetActive(false);
	}

	private void AddPoints(Avatar avatar)
	{
		if (avatar.IsPlayer)
		{
			((PlayerAvatar)avatar).score.OnItemAddPoints(points);
		}
	}

	private void HitNpc(Avatar avatar)
	{
		counted = true;
		avatar.flags.SmackedNpc(avatar.GetSmackDirection(transform));
		if (npcType == NpcType.Penguin)
		{
			avatar.flags.collectedPenguins++;
		}
		else
		{
			avatar.flags.collectedEskimoSpear++;
			if (avatar.IsPlayer)
			{
				MissionMonthDayManager.Leopard_Time++;
				MissionMonthDayManager.Instance.ShowChange("Leopard_Time");
				MissionMonthDayManager.SaveData();
			}
		}
		if (avatar.IsPlayer)
		{
			MissionEventFactory.DispatchNpcKilledEvent(npcType, NpcKilledEvent.KillType.Hit);
		}
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// The avatar smashed the item: it is reported as destroyed and disappears.
	/// </summary>
	public void DestroyByAvatar(Avatar avatar)
	{
		MissionEventFactory.DispatchItemDestroyedEvent(this);
		base.gameObject.SetActive(false);
	}
}
