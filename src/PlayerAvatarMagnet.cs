/*
 * Collects items within a radius around the avatar by handing each one to the item's own hit
 * logic. The radius comes from the magnet shop upgrade, scaled by the active vehicle, and is
 * recomputed on every read. UpdateMagnet queries physics with that radius, and ItemPickedUp plays
 * the magnet effect. Initialize must run first so the effect reference is set.
 */
using UnityEngine;

public class PlayerAvatarMagnet : MonoBehaviour
{
	private const float DELAY_BETWEEN_PICKUP_FX = .1f;
	
	[HideInInspector]
	public PlayerAvatar player;
	[HideInInspector]
	public AvatarPhysics physics;
	[HideInInspector]
	public AvatarAttributes attributes;
	[HideInInspector]
	public AvatarFlags flags;
	private float lastPickupFxTime = 0;
	private MagnetParticleEffect magnetFx;
	private ItemInfo shopItem;
	
	public float MagentRadius
	{
		get
		{
			if (shopItem == null)
			{
				// While null, the item is looked up again on each read; once found, it is cached.
				shopItem = Shop.Instance.GetItem(ItemID.Magnet);

			}
			float magnetRadius;

			if (shopItem != null)
			{
				magnetRadius = shopItem.GetUpgradeValue();
            }
			else
			{
				// Fallback radius when there is no shop entry; a vehicle multiplier of 2 would
				// make it 3.
				magnetRadius = 1.5f;
            }
			if (player.ActiveVehicle != null)
			{
				magnetRadius *=
					player.ActiveVehicle.magnetRadiusMultiplier;
			}

			return magnetRadius;
		}
	}
	
	public void Initialize()
	{
		magnetFx = player.fxContainer.magnetFX;
	}
	
	public void UpdateMagnet()
	{
		// The mask selects physics layer 14 only. CheckSphere avoids allocating the collider array
		// when nothing is in range.
		if (player.Alive && Physics.CheckSphere(player.trans.position, MagentRadius, 1 << 14))
		{
			Collider[] overlappingColliders =
				Physics.OverlapSphere(player.trans.position, MagentRadius, 1 << 14);
			
			for (int iter = 0; iter < overlappingColliders.Length; ++iter)
			{
				Item item = overlappingColliders[iter].GetComponent<Item>();
				
				// try the parent if the item is not found the first time (sync with physics_item)
				if (!item && overlappingColliders[iter].transform.parent)
				{
					item = overlappingColliders[iter].transform.parent.GetComponent<Item>();
				}
				
				if (item)
				{
					ItemPickedUp(item, overlappingColliders[iter]);
				}
			}
		}
	}
	
	public void ItemPickedUp(Item item, Collider collider)
	{
		item.HitByAvatar(player, collider);

		// Every item is collected, but the effect plays at most once per 0.1 s.
		if (Time.time > lastPickupFxTime + DELAY_BETWEEN_PICKUP_FX)
		{
			lastPickupFxTime = Time.time;
			if (magnetFx && shopItem.Upgrades > 0)
			{
				magnetFx.PlayEffect(MagentRadius);
				magnetFx.gameObject.SetActive(true);
				lastPickupFxTime = Time.time;
			}
		}
	}
	
	public void Reset()
	{

	}
	
	public void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.blue;
		Gizmos.DrawWireSphere(transform.position, MagentRadius);
	}	
}
