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
	/// The avatar touched the item. A pickup gives the avatar what it holds, is reported as
	/// collected and disappears; anything else stays (the avatar itself handles damage).
	/// </summary>
	public void HitByAvatar(Avatar avatar, Collider collider)
	{
		switch (itemType)
		{
		case ItemType.Coin:
			avatar.AddSkullies(1, avatar.physics.IsOnFloor() ? PickupLocationType.Floor : PickupLocationType.Air);
			break;
		case ItemType.Buck:
			avatar.flags.collectedBucks++;
			break;
		case ItemType.Life:
			avatar.inventory.AddLife();
			avatar.flags.collectedLifes++;
			break;
		case ItemType.Shield:
			avatar.inventory.AddShield();
			avatar.flags.collectedShields++;
			break;
		case ItemType.MysteryBox:
			avatar.flags.collectedMysteryBoxes++;
			break;
		case ItemType.Fuel:
			if (avatar.ActiveVehicle != null)
			{
				avatar.ActiveVehicle.Refuel();
			}
			break;
		case ItemType.Treasure:
		case ItemType.Fruit:
		case ItemType.Cake:
		case ItemType.Chicken:
		case ItemType.Nitro:
		case ItemType.Special:
			break;
		default:
			return;
		}
		MissionEventFactory.DispatchItemCollectedEvent(this);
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
