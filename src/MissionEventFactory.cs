/*
 * Dispatches game events through GameEventDispatcher with a null sender, reusing one static
 * instance per event type so a dispatch need not allocate. Each method writes its arguments into
 * the cached event before dispatching, and the item-bearing events clear their item reference
 * afterward. Types guarded by a dispatching flag fall back to a fresh instance when a dispatch of
 * the same type is already under way, so a listener raising that type cannot overwrite the event
 * its caller is still handling. The vehicle distance, item, near miss, NPC and vehicle equipped
 * events have no flag and always reuse their instance.
 */
using UnityEngine;

public class MissionEventFactory
{
	/// <summary>
	/// Set while the cached MissionEvent is with listeners, so a nested DispatchMissionEvent
	/// allocates instead. If Dispatch throws, the flag stays set and every later call allocates.
	/// </summary>
	private static bool dispatchingMissionEvent; 		//optimize : avoid recursiremotece 
	/// <summary>
	/// This flag and the ones below play the same role for their own event types.
	/// </summary>
	private static bool dispatchingMissionDistanceEvent; 		//optimize : avoid recursiremotece 
	private static bool dispatchingMissionTimeEvent; 		//optimize : avoid recursiremotece 
	private static bool dispatchingMissionPointsEvent; 		//optimize : avoid recursiremotece 
	private static bool dispatchinMissionSkulliesEvent; 		//optimize : avoid recursiremotece 
	private static bool dispatchingWeatherEvent; 		//optimize : avoid recursiremotece 
	private static bool dispatchingShopItemEvent; 		//optimize : avoid recursiremotece 
	
#region Mission Events
	private static MissionEvent missionEvent = new MissionEvent(string.Empty, 0);
	public static void DispatchMissionEvent(string eventId, int amount)
	{
		// Example: a listener for TRAP_TRIGGERED that dispatches WARP_USED takes the else branch,
		// so the outer listeners still read TRAP_TRIGGERED afterward.
		if (!dispatchingMissionEvent)
		{
			dispatchingMissionEvent = true;
			
			missionEvent.Name = eventId;
			missionEvent.amount = amount;
			GameEventDispatcher.Dispatch( null, missionEvent);
			
			// Cleared after Dispatch returns so the next top-level call reuses the cached
			// instance.
			dispatchingMissionEvent = false;
		}
		else
		{
			GameEventDispatcher.Dispatch( null, new MissionEvent(eventId, amount));
		}
	}
#endregion
	
#region Item Events	
	private static ItemCollectedEvent itemCollectedEvent = new ItemCollectedEvent(null, string.Empty);
	public static void DispatchItemCollectedEvent(Item item)
	{
		itemCollectedEvent.item = item;
		// item must be non-null, because its tag is read from its gameObject.
		itemCollectedEvent.itemTag = item.gameObject.tag;
		GameEventDispatcher.Dispatch(null, itemCollectedEvent);
		// Cleared so the static event stops referencing the Item between dispatches; itemTag keeps
		// its last value.
		itemCollectedEvent.item = null;
	}
#endregion
	
#region Item Destroyed Events
	private static ItemDestroyedEvent itemDestroyedEvent = new ItemDestroyedEvent(null, string.Empty);
	/// <summary>
	/// Follows the same sequence as DispatchItemCollectedEvent and has the same non-null
	/// requirement on item.
	/// </summary>
	public static void DispatchItemDestroyedEvent(Item item)
	{
		itemDestroyedEvent.item = item;
		itemDestroyedEvent.itemTag = item.gameObject.tag;
		GameEventDispatcher.Dispatch(null, itemDestroyedEvent);
		itemDestroyedEvent.item = null;
	}
#endregion
	
#region Distance Events
	private static MissionDistanceEvent missionDistanceEvent = new MissionDistanceEvent(string.Empty, 0, 0);
	public static void DispatchMissionDistanceEvent(string eventId, int total, int partial)
	{
		if (!dispatchingMissionDistanceEvent)
		{
			dispatchingMissionDistanceEvent = true;
			
			missionDistanceEvent.Name = eventId;
			missionDistanceEvent.total = total;
			missionDistanceEvent.partial = partial;
			GameEventDispatcher.Dispatch( null, missionDistanceEvent);
			
			dispatchingMissionDistanceEvent = false;
		}
		else
		{
			// A nested distance dispatch, such as a listener reporting another distance metric,
			// gets its own instance here.
			GameEventDispatcher.Dispatch( null, new MissionDistanceEvent(eventId, total, partial));
		}
	}
	
	private static MissionTimeEvent missionTimeEvent = new MissionTimeEvent(string.Empty, 0, 0);
	public static void DispatchMissionTimeEvent(string eventId, int total, int partial)
	{
		if (!dispatchingMissionTimeEvent)
		{		
			dispatchingMissionTimeEvent = true;
			
			missionTimeEvent.Name = eventId;
			missionTimeEvent.total = total;
			missionTimeEvent.partial = partial;
			GameEventDispatcher.Dispatch( null, missionTimeEvent);
			
			dispatchingMissionTimeEvent = false;
		}
		else
		{
			GameEventDispatcher.Dispatch( null, new MissionTimeEvent(eventId, total, partial));		
		}
	}
	
	private static MissionVehicleDistanceEvent missionVehicleDistanceEvent = new MissionVehicleDistanceEvent(0, 0, VehicleType.None);
	/// <summary>
	/// vehicle must be non-null. With no guard, a nested call overwrites this instance while outer
	/// listeners may still read it.
	/// </summary>
	public static void DispatchMissionVehicleDistanceEvent(int total, int partial, Vehicle vehicle)
	{
		missionVehicleDistanceEvent.total = total;
		missionVehicleDistanceEvent.partial = partial;
		missionVehicleDistanceEvent.vehicleType = vehicle.vehicleType;
		GameEventDispatcher.Dispatch( null, missionVehicleDistanceEvent);
	}
	
	private static MissionPointsEvent missionPointsEvent = new MissionPointsEvent(string.Empty, 0);
	public static void DispatchMissionPointsEvent(string eventId, int points)
	{
		if (!dispatchingMissionPointsEvent)
		{
			dispatchingMissionPointsEvent = true;
			
			missionPointsEvent.Name = eventId;
			missionPointsEvent.points = points;
			GameEventDispatcher.Dispatch( null, missionPointsEvent);

			dispatchingMissionPointsEvent = false;			
		}
		else
		{
			GameEventDispatcher.Dispatch( null, new MissionPointsEvent(eventId, points));		
		}
	}
	/// <summary>
	/// Floor is only the initial value, since each dispatch overwrites all three fields.
	/// </summary>
	private static MissionSkulliesEvent missionSkulliesEvent = new MissionSkulliesEvent(string.Empty, 0, PickupLocationType.Floor);
	public static void DispatchMissionSkulliesEvent(string eventId, int amount, PickupLocationType skulliesLocation)
	{
		if (!dispatchinMissionSkulliesEvent)
		{
			dispatchinMissionSkulliesEvent = true;
			
			missionSkulliesEvent.Name = eventId;
			missionSkulliesEvent.amount = amount;
			missionSkulliesEvent.skulliesLocation = skulliesLocation;
			GameEventDispatcher.Dispatch( null, missionSkulliesEvent);

			dispatchinMissionSkulliesEvent = false;	
		}
		else
		{
			GameEventDispatcher.Dispatch( null, new MissionSkulliesEvent(eventId, amount, skulliesLocation));				
		}
	}
#endregion
	
#region NearMiss
	private static NearMissEvent nearMissEvent = new NearMissEvent(null, string.Empty);
	/// <summary>
	/// The tag comes from the caller rather than from item.gameObject, and nothing here
	/// dereferences item.
	/// </summary>
	public static void DispatchNearMissEvent(Item item, string itemTag)
	{
		nearMissEvent.item = item;
		nearMissEvent.itemTag = itemTag;
		GameEventDispatcher.Dispatch( null, nearMissEvent);
		nearMissEvent.item = null;
	}
#endregion
	
#region NpcRaged
	/// <summary>
	/// No guard and no clearing: both fields keep the last values written.
	/// </summary>
	private static NpcKilledEvent npcKilledEvent = new NpcKilledEvent(NpcType.None, NpcKilledEvent.KillType.Hit);
	public static void DispatchNpcKilledEvent(NpcType npcType, NpcKilledEvent.KillType killType)
	{
		npcKilledEvent.npcType = npcType;
		npcKilledEvent.killType = killType;
		GameEventDispatcher.Dispatch( null, npcKilledEvent);
	}
#endregion
	
#region WeatherEvent
	private static WeatherEvent weatherEvent = new WeatherEvent(string.Empty);
	public static void DispatchWeatherEvent(string eventId)
	{
		if (!dispatchingWeatherEvent)
		{
			dispatchingWeatherEvent = true;
			
			weatherEvent.Name = eventId;
			GameEventDispatcher.Dispatch( null, weatherEvent);
			
			dispatchingWeatherEvent = false;
		}
		else
		{
			GameEventDispatcher.Dispatch( null, new WeatherEvent(eventId));		
		}
	}
#endregion
	
#region VehicleEquipped
	private static VehicleEquippedEvent vehicleEquippedEvent = new VehicleEquippedEvent(VehicleType.None, VehicleType.None);
	public static void DispatchVehicleEquippedEvent(Vehicle vehicle, Vehicle previousVehicle)
	{
		vehicleEquippedEvent.vehicleType = vehicle.vehicleType;
		// previousVehicle may be null and then maps to VehicleType.None; vehicle is dereferenced
		// unconditionally.
		if (previousVehicle != null)
		{
			vehicleEquippedEvent.vehicleTypePrevious = previousVehicle.vehicleType;
		}
		else
		{
			vehicleEquippedEvent.vehicleTypePrevious = VehicleType.None;
		}
		GameEventDispatcher.Dispatch( null, vehicleEquippedEvent);
	}
#endregion
	
#region NpcBehind
	private static NpcBehidEvent npcBehindEvent = new NpcBehidEvent(NpcType.None);
	public static void DispatchNpcBehindEvent(NpcType npcType)
	{
		npcBehindEvent.npcType = npcType;
		// With no guard, a nested DispatchNpcBehindEvent overwrites npcType while outer listeners
		// are still running.
		GameEventDispatcher.Dispatch( null, npcBehindEvent);
	}
#endregion
	
#region ShopItemEvent
	/// <summary>
	/// shopItem stays referenced by the cached event after dispatch, unlike the Item fields cleared
	/// above.
	/// </summary>
	private static ShopItemEvent shopItemEvent = new ShopItemEvent(string.Empty, null);
	public static void DispatchShopItemEvent(string eventId, ItemInfo shopItem)
	{
		if (!dispatchingShopItemEvent)
		{
			dispatchingShopItemEvent = true;
			
			shopItemEvent.Name = eventId;
			shopItemEvent.shopItem = shopItem;
			GameEventDispatcher.Dispatch( null, shopItemEvent);
			
			dispatchingShopItemEvent = false;
		}
		else
		{
			GameEventDispatcher.Dispatch( null, new ShopItemEvent(eventId, shopItem));
		}
	}
#endregion
}
