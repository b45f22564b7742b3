/*
 * Runs one avatar on the track by tying together its sibling components (input, state machine,
 * physics, flags, attributes, inventory, animation), its shadow, its two vehicle slots and its
 * collision handling. Initialize must run first: it caches those components, hands the shared
 * references to physics and flags, and records the model's default transforms. FixedUpdate then
 * steps the state machine, flags, shadow and animation, while Update polls input. Unity collision
 * callbacks go through CheckCollisionAgainstCollider to item hits, vehicle pickups or damagers.
 * There, OnAvatarHitItem decides whether a hit is absorbed; any damaging hit it does not absorb
 * ends in Kill. Subclasses react through the empty protected virtual On* hooks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Avatar : MonoBehaviour
{
    /// <summary>
    /// Time window, in seconds, during which a second hit from a source already stored in
    /// lastDamagingItems or lastDamagingColliders counts as absorbed. OnAvatarHitItem empties both
    /// lists once this much time has passed since lastDamageTime.
    /// </summary>
    private const float SAME_ITEM_DAMAGE_INVULNERABILITY_DURATION = 0.2f;

    /// <summary>
    /// Non-player avatars keep a fully opaque shadow up to this distance from the player's avatar.
    /// The shadow then fades out over the next shadowAlphaThresholdDistance units. With 50 and 25
    /// it is hidden beyond 75 units.
    /// </summary>
    public float shadowVisibleRadius = 50f;

    public float shadowAlphaThresholdDistance = 25f;

    public GameObject shadow;

    /// <summary>
    /// Mesh and color buffer are cached in Initialize. The buffer is sized to the mesh's vertex
    /// count so UpdateShadow can refill it without allocating.
    /// </summary>
    private Mesh shadowMesh;

    private Color32[] shadowColors;

    /// <summary>
    /// Optional. Initialize records its default position only when it is assigned, and
    /// MoveAvatarInsideFlyingHangingTransform reparents the model under it.
    /// </summary>
    public Transform FlyingHangingTransform;

    public GameObject warpBoltPrefab;

    /// <summary>
    /// Non-null only between ReplaceAvatarWithBolt and RemoveBolt. While it is set, the avatar
    /// model is inactive.
    /// </summary>
    private GameObject warpBolt;

    [HideInInspector]
    public CharacterController charController;

    [HideInInspector]
    public Transform trans;

    /// <summary>
    /// Two independent slots that can both be filled. ActiveVehicle prefers this one over
    /// vehicleJetpack.
    /// </summary>
    protected Vehicle vehicle;

    protected VehicleJetpack vehicleJetpack;

    [HideInInspector]
    public AvatarInput avatarInput;

    [HideInInspector]
    public AvatarAnimation avatarAnimation;

    [HideInInspector]
    public AvatarStateMachine avatarStateMachine;

    [HideInInspector]
    public AvatarFlags flags;

    [HideInInspector]
    public AvatarAttributes attributes;

    [HideInInspector]
    public AvatarPhysics physics;

    [HideInInspector]
    public AvatarInventory inventory;

    protected Renderer shadowRenderer;

    protected Transform shadowTransform;

    /// <summary>
    /// Local position, rotation and scale that DockVehicleToAvatar applies under the dock transform
    /// for jetpack, snowmobile and bird vehicles.
    /// </summary>
    [HideInInspector]
    public SelectedVehicleBindPoint jetpackBindPoint = new SelectedVehicleBindPoint();

    [HideInInspector]
    public SelectedVehicleBindPoint snowmobileBindPoint = new SelectedVehicleBindPoint();

    [HideInInspector]
    public SelectedVehicleBindPoint birdBindPoint = new SelectedVehicleBindPoint();

    /// <summary>
    /// The visible model. It is moved between trans and FlyingHangingTransform, and hidden while
    /// the warp bolt is shown.
    /// </summary>
    public GameObject avatarGameObject;

    public Transform avatarSkeletonRootTransform;

    public Transform avatarSnowboardTransform;

    public Renderer avatarSnowboardRenderer;

    /// <summary>
    /// Captured once in Initialize. ResetAvatarTransform restores the model to these values.
    /// </summary>
    [HideInInspector]
    public Vector3 avatarGameObjectDefaultPosition;

    [HideInInspector]
    public Quaternion avatarGameObjectDefaultRotation;

    [HideInInspector]
    public Vector3 flyingHangingTransformDefaultPosition;

    /// <summary>
    /// Sources of recent absorbed damaging or trap hits. A hit with an item goes into this list; a
    /// collider-only hit goes into lastDamagingColliders.
    /// </summary>
    private List<Item> lastDamagingItems = new List<Item>();

    private List<Collider> lastDamagingColliders = new List<Collider>();

    /// <summary>
    /// Time.time of the last addition to either damage list. It drives the
    /// SAME_ITEM_DAMAGE_INVULNERABILITY_DURATION expiry.
    /// </summary>
    private float lastDamageTime;

    /// <summary>
    /// Starts at DateTime.MinValue, so the first rail hit always passes the one-second throttle in
    /// OnControllerColliderHit.
    /// </summary>
    private DateTime lastRailCollisionTimeStamp = DateTime.MinValue;

    protected CharacterCustomization characterCustomization;

    public virtual bool CanStomp
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// Returns one of two elasticity times from flags, chosen by whether physics reports the avatar
    /// on the floor.
    /// </summary>
    public float VerticalElasticityTime
    {
        get
        {
            if (physics.IsOnFloor())
            {
                return flags.verticalElasticityTime;
            }
            return flags.verticalElasticityTime2;
        }
    }

    public bool Sprinting
    {
        get
        {
            return avatarStateMachine.GetCurrentState() == ActionCode.SPRINTING;
        }
    }

    public bool Braking
    {
        get
        {
            // Slaloming counts as braking as well.
            return avatarStateMachine.GetCurrentState() == ActionCode.BRAKING || avatarStateMachine.GetCurrentState() == ActionCode.SLALOMING;
        }
    }

    public bool Alive
    {
        get
        {
            // Needs positive health and a state whose numeric value is below 42. Kill sets health
            // to 0, which makes this false straight away.
            return flags.health > 0 && (int)avatarStateMachine.GetCurrentState() < 42;
        }
    }

    public bool WillRespawn
    {
        get
        {
            // True while lives remain, or while the avatar is already in the RESPAWNING state even
            // with no lives left.
            return inventory.GetLives() > 0 || avatarStateMachine.GetCurrentState() == ActionCode.RESPAWNING;
        }
    }

    public Vehicle ActiveVehicle
    {
        get
        {
            if (vehicle != null)
            {
                return vehicle;
            }
            return vehicleJetpack;
        }
    }

    /// <summary>
    /// Non-null only when both slots are filled. In that case the jetpack is the one that is not
    /// active.
    /// </summary>
    public Vehicle InactiveVehicle
    {
        get
        {
            if (vehicle != null && vehicleJetpack != null)
            {
                return vehicleJetpack;
            }
            return null;
        }
    }

    /// <summary>
    /// Same preference as ActiveVehicle: the vehicle slot's type wins over the jetpack's, and None
    /// is returned when both slots are empty.
    /// </summary>
    public VehicleType ActiveVehicleType
    {
        get
        {
            if (vehicle != null)
            {
                return vehicle.vehicleType;
            }
            if (vehicleJetpack != null)
            {
                return vehicleJetpack.vehicleType;
            }
            return VehicleType.None;
        }
    }

    public bool IsOnBird
    {
        get
        {
            return vehicle is VehicleBird;
        }
    }

    public virtual bool IsPlayer
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// While true, IncreaseTravelledDistance counts nothing and OnAvatarHitItem allows shield
    /// protection even with no shields in stock.
    /// </summary>
    public bool IsOnAutopilot
    {
        get
        {
            return GameModeManager.GetMode() == GameMode.Mob && MonoBehaviorSingleton<MobMissionManager>.Instance.CurrentMobFinished;
        }
    }

    /// <summary>
    /// Must run before the first FixedUpdate or Update, since both use the cached components
    /// without null checks. Physics and flags receive their references here rather than finding
    /// them themselves. The state machine and animation are initialized only after all wiring is
    /// done.
    /// </summary>
    public virtual void Initialize()
    {
        trans = base.transform;
        avatarInput = GetComponent<AvatarInput>();
        avatarAnimation = GetComponent<AvatarAnimation>();
        avatarStateMachine = GetComponent<AvatarStateMachine>();
        physics = GetComponent<AvatarPhysics>();
        flags = GetComponent<AvatarFlags>();
        attributes = GetComponent<AvatarAttributes>();
        inventory = GetComponent<AvatarInventory>();
        charController = GetComponent<CharacterController>();
        physics.avatar = this;
        physics.flags = flags;
        physics.attributes = attributes;
        physics.trans = trans;
        physics.charController = charController;
        physics.avatarInput = avatarInput;
        physics.avatarStateMachine = avatarStateMachine;
        flags.avatar = this;
        flags.physics = physics;
        shadowRenderer = shadow.renderer;
        shadowTransform = shadow.transform;
        shadowMesh = shadow.GetComponent<MeshFilter>().mesh;
        shadowColors = new Color32[shadowMesh.vertexCount];
        avatarGameObjectDefaultPosition = avatarGameObject.transform.localPosition;
        avatarGameObjectDefaultRotation = avatarGameObject.transform.localRotation;
        if ((bool)FlyingHangingTransform)
        {
            flyingHangingTransformDefaultPosition = FlyingHangingTransform.localPosition;
        }
        avatarStateMachine.InitStateMachine();
        avatarAnimation.Initialize();
    }

    /// <summary>
    /// Order matters. The state machine acts on the current input before the input is marked
    /// processed. Flags are then updated from the new state, and the shadow and animation follow
    /// the updated physics. The frame counter and the subclass hook come last.
    /// </summary>
    public void FixedUpdate()
    {
        avatarStateMachine.UpdateStateMachine();
        avatarInput.InputProcessed();
        UpdateFlags();
        UpdateShadow();
        avatarAnimation.UpdateAnimation();
        flags.updateFrame++;
        OnFixedUpdate();
    }

    /// <summary>
    /// While the gold-world flag is set, each rendered frame adds its delta time to a static
    /// counter, reports the change and saves the data.
    /// </summary>
    public void Update()
    {
        if (MissionMonthDayManager.isGoldWorld)
        {
            UnityEngine.Debug.Log("在金币世界里" + UnityEngine.Time.time);
            MissionMonthDayManager.GoldWorld_Count += UnityEngine.Time.deltaTime;
            MissionMonthDayManager.Instance.ShowChange("GoldWorld_Count");
            MissionMonthDayManager.SaveData();
        }
        // Input is polled every rendered frame; FixedUpdate consumes it.
        avatarInput.UpdateInput();
        OnUpdate();
    }

    /// <summary>
    /// Every call adds amount to the four overall distance totals. One state-specific pair grows as
    /// well (sprinting, warp or grinding), plus the vehicle pair while an active vehicle exists.
    /// Example: 2 units while sprinting on an active vehicle adds 2 to the totals, the sprint pair
    /// and the vehicle pair.
    /// </summary>
    public void IncreaseTravelledDistance(float amount)
    {
        if (IsOnAutopilot)
        {
            return;
        }
        flags.travelledDistance += amount;
        flags.travelledDistancePartial += amount;
        flags.travelledDistanceSinceLastAccident += amount;
        flags.travelledDistanceSinceLastAccidentPartial += amount;
        ActionCode currentState = avatarStateMachine.GetCurrentState();
        switch (currentState)
        {
        case ActionCode.SPRINTING:
            flags.sprintingDistance += amount;
            flags.sprintingDistancePartial += amount;
            break;
        case ActionCode.WARP:
            flags.warpDistance += amount;
            flags.warpDistancePartial += amount;
            break;
        case ActionCode.GRINDING:
            flags.grindDistance += amount;
            flags.grindDistancePartial += amount;
            break;
        }
        if (ActiveVehicle != null && ActiveVehicle.IsActive())
        {
            flags.vehicleDistance += amount;
            flags.vehicleDistancePartial += amount;
        }
        OnIncreaseTravelledDistance(amount);
    }

    /// <summary>
    /// The gold-world and in-air pickup counters grow by one per call, whatever the amount.
    /// </summary>
    public void AddSkullies(int amount, PickupLocationType skullyLocation)
    {
        if (MissionAchieveManager.IsGoldWorld)
        {
            flags.CollectSkulliesTreasureCaveAll++;
        }
        if (!physics.IsOnFloor())
        {
            flags.CollectSkulliesOnAirAll++;
        }
        // The shop multiplier (1 when absent) is applied, then the result is truncated before the
        // VIP tripling. Example: 3 coins at 1.5 gives 4.5, truncated to 4, then 12 for VIP. The
        // hook receives this scaled value.
        amount = (int)((float)amount * MonoBehaviorSingletonCreate<Shop>.Instance.GetItemUpgradeVal(Shop.SKULLY_MULTIPLIER, 1f));
        if (GameDataBase<GameData>.Instance.IsVIP)
        {
            amount *= 3;
        }
        flags.collectedCoins += amount;
        flags.collectedCoinsLife += amount;
        flags.collectedCoinsCombo += amount;
        if (MonoBehaviorSingleton<TrackManager>.Instance.InsidePortal)
        {
            flags.collectedCoinsPortal += amount;
        }
        flags.lastCollectedCoinsTime = Time.time;
        OnAddSkullies(amount, skullyLocation);
    }

    public void AddPoints(float amount)
    {
        // Scaling stays in float and is truncated only when added. Example: 10 at 1.25 gives 12.5,
        // 37.5 for VIP, and 37 points added and reported.
        amount *= MonoBehaviorSingletonCreate<Shop>.Instance.GetItemUpgradeVal(Shop.SCORE_MULTIPLIER, 1f);
        if (GameDataBase<GameData>.Instance.IsVIP)
        {
            amount *= 3f;
        }
        flags.score += (int)amount;
        OnAddPoints((int)amount);
    }

    private void HideShadow()
    {
        // Checked first so the renderer is written only when its state actually changes.
        if (shadowRenderer.enabled)
        {
            shadowRenderer.enabled = false;
        }
    }

    /// <summary>
    /// Places the shadow from physics' last below-hit info. If no chunk was hit, nothing changes
    /// and the shadow keeps its last state.
    /// </summary>
    public void UpdateShadow()
    {
        TrackChunkHitInfo trackChunkHitInfo = physics.lastChunkBelowHitInfo;
        if (trackChunkHitInfo.chunk != null)
        {
            float distanceToAvatar = 0f;
            // Distance is measured only for non-player avatars while a player avatar exists. For
            // the player it stays 0, so the player's shadow is never hidden by range or faded.
            if (!IsPlayer && (bool)CharHelper.GetAvatar())
            {
                distanceToAvatar = Vector3.Distance(trans.position, CharHelper.GetAvatar().trans.position);
            }
            bool isInsideShadowVisibleRange = distanceToAvatar < shadowVisibleRadius + shadowAlphaThresholdDistance;
            // Hidden when the hit point lies beyond the waypoint's half width on either side
            // without a platform. Also hidden over a floorless chunk that is not water and has no
            // platform, when the hit distance is above 5 or below -1, or when the avatar is out of
            // range.
            if (trackChunkHitInfo.pathTangetDistance > trackChunkHitInfo.waypoint.halfWidth && !trackChunkHitInfo.hitPlatform || (trackChunkHitInfo.pathTangetDistance < 0f - trackChunkHitInfo.waypoint.halfWidth && !trackChunkHitInfo.hitPlatform || (!trackChunkHitInfo.chunk.trackMeshGenerator.hasFloor && trackChunkHitInfo.chunk.trackMeshGenerator.type != TrackMeshGeneratorType.Water && !trackChunkHitInfo.hitPlatform || (trackChunkHitInfo.hitDistance > 5f || trackChunkHitInfo.hitDistance < -1f || !isInsideShadowVisibleRange))))
            {
                HideShadow();
                return;
            }
            if (!shadowRenderer.enabled)
            {
                shadowRenderer.enabled = true;
            }
            // On the floor the shadow sits 0.95 units down the avatar's own up axis, matching its
            // orientation. In the air it is projected onto the hit surface, raised 0.05 along the
            // normal so it lies just above it.
            if (physics.IsOnFloor())
            {
                shadowTransform.position = trans.position - trans.up * 0.95f;
                shadowTransform.rotation = Quaternion.LookRotation(trans.forward, trans.up);
            }
            else
            {
                shadowTransform.position = trackChunkHitInfo.hitPoint + trackChunkHitInfo.hitNormal * 0.05f;
                shadowTransform.rotation = Quaternion.LookRotation(trackChunkHitInfo.hitForward, trackChunkHitInfo.hitNormal);
            }
            // Linear fade past the radius. Example: at distance 60 with 50 and 25, alpha = 1 -
            // 10/25 = 0.6, so a byte value of 153 goes on every vertex.
            if (distanceToAvatar > shadowVisibleRadius)
            {
                float finalAlpha = 1f - Mathf.Clamp01((distanceToAvatar - shadowVisibleRadius) / shadowAlphaThresholdDistance);
                Color32 color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, (byte)(finalAlpha * 255f));
                for (int i = 0; i < shadowColors.Length; i++)
                {
                    shadowColors[i] = color;
                }
                shadowMesh.colors32 = shadowColors;
            }
        }
    }

    public void Resurrected()
    {
        flags.Resurrected();
    }

    /// <summary>
    /// Flags reset first. The inventory is reset only for a new game. The avatar returns to SLIDING
    /// with both vehicle slots empty, no remembered damage sources and the model back at its
    /// default transform, and the subclass hook runs last.
    /// </summary>
    public void Reset(bool newGame, bool newLife)
    {
        flags.Reset(newGame, newLife);
        if (newGame)
        {
            inventory.Reset();
        }
        physics.Reset();
        avatarInput.Reset();
        avatarStateMachine.SwitchTo(ActionCode.SLIDING);
        UnequipVehicle();
        UnequipJetpack();
        lastDamagingItems.Clear();
        lastDamagingColliders.Clear();
        lastDamageTime = 0f;
        ResetAvatarTransform();
        OnReset(newGame);
    }

    /// <summary>
    /// Unlocks the active vehicle's vertical position before flags and physics process the position
    /// reset.
    /// </summary>
    public void PositionWasResetted()
    {
        if ((bool)ActiveVehicle)
        {
            ActiveVehicle.UnlockPositionY();
        }
        flags.PositionWasResetted();
        physics.PositionWasResetted();
    }

    /// <summary>
    /// Handles a jetpack separately from the other vehicle slot. The first jetpack ever equipped
    /// writes a PlayerPrefs key so the one-time text is shown once. A jetpack already held is
    /// refuelled and reported as both the new and the previous vehicle instead of being recreated.
    /// </summary>
    public Vehicle EquipVehicle(VehicleType vehicleType)
    {
        UnityEngine.Debug.Log("装备 游戏道具   " + vehicleType);
        if (vehicleType == VehicleType.Jetpack)
        {
            if (!PlayerPrefs.HasKey("firstJetpack"))
            {
                UnityEngine.Debug.Log("第一次使用喷气背包");
                if ((bool)AccelerationManager.Instance)
                {
                    AccelerationManager.Instance.SetJetpackText();
                }
                PlayerPrefs.SetString("firstJetpack", "have");
            }
            if ((bool)vehicleJetpack)
            {
                UnityEngine.Debug.Log("装备 飞行器   " + vehicleJetpack);
                AccelerationManager.equipJetpack = true;
                vehicleJetpack.Refuel();
                OnVehicleEquipped(vehicleJetpack, vehicleJetpack);
                return vehicleJetpack;
            }
            return EquipJetpack((VehicleJetpack)MonoBehaviorSingleton<VehicleFactory>.Instance.CreateVehicle(vehicleType, characterCustomization));
        }
        // Equipping the type that is already active only refuels it. Any other type is built by
        // the factory and replaces the vehicle slot.
        if (ActiveVehicleType == vehicleType)
        {
            ActiveVehicle.Refuel();
            OnVehicleEquipped(ActiveVehicle, ActiveVehicle);
            return ActiveVehicle;
        }
        return EquipVehicle(MonoBehaviorSingleton<VehicleFactory>.Instance.CreateVehicle(vehicleType, characterCustomization));
    }

    /// <summary>
    /// The previous vehicle is read before unequipping, so when the vehicle slot was empty it is
    /// the jetpack. The new vehicle is docked before AddedToAvatar runs, and the hook runs last.
    /// </summary>
    public Vehicle EquipVehicle(Vehicle otherVehicle)
    {
        Vehicle oldVehicle = ActiveVehicle;
        UnequipVehicle();
        vehicle = otherVehicle;
        DockVehicleToAvatar(otherVehicle);
        vehicle.AddedToAvatar(this);
        OnVehicleEquipped(otherVehicle, oldVehicle);
        return vehicle;
    }

    /// <summary>
    /// The vehicle is deactivated before it is unequipped, and the slot is cleared afterwards.
    /// </summary>
    public void UnequipVehicle()
    {
        if (vehicle != null)
        {
            vehicle.VehicleDeactivated();
            vehicle.Unequip();
            vehicle = null;
        }
    }

    /// <summary>
    /// Same sequence as EquipVehicle(Vehicle), but for the jetpack slot only, leaving the vehicle
    /// slot untouched.
    /// </summary>
    private Vehicle EquipJetpack(VehicleJetpack otherJetpack)
    {
        Vehicle oldVehicle = vehicleJetpack;
        UnequipJetpack();
        vehicleJetpack = otherJetpack;
        DockVehicleToAvatar(otherJetpack);
        otherJetpack.AddedToAvatar(this);
        OnVehicleEquipped(otherJetpack, oldVehicle);
        return vehicleJetpack;
    }

    public void UnequipJetpack()
    {
        if (vehicleJetpack != null)
        {
            vehicleJetpack.VehicleDeactivated();
            MissionAchieveManager.HasJetpack = false;
            vehicleJetpack.Unequip();
            vehicleJetpack = null;
        }
    }

    /// <summary>
    /// Chooses the parent from dockBone: "player" means the avatar object, an empty name means the
    /// skeleton root, and any other name is searched in the skeleton.
    /// </summary>
    private void DockVehicleToAvatar(Vehicle otherVehicle)
    {
        Transform dockTransform;
        switch (otherVehicle.dockBone)
        {
        case "player":
            dockTransform = base.gameObject.transform;
            break;
        case "":
            dockTransform = avatarSkeletonRootTransform;
            break;
        default:
            dockTransform = FindBone(otherVehicle.dockBone);
            break;
        }
        if (dockTransform != null)
        {
            // Snowball keeps its own offset and rotation; types without a case get a default bind
            // point. The chosen values are written back into the vehicle's dock fields.
            SelectedVehicleBindPoint dockPoint = new SelectedVehicleBindPoint();
            switch (otherVehicle.vehicleType)
            {
            case VehicleType.Jetpack:
            case VehicleType.JetpackBomb:
                dockPoint = jetpackBindPoint;
                break;
            case VehicleType.Snowmobile:
                dockPoint = snowmobileBindPoint;
                break;
            case VehicleType.Bird:
                dockPoint = birdBindPoint;
                break;
            case VehicleType.Snowball:
                dockPoint.localPosition = otherVehicle.dockBoneOffset;
                dockPoint.localRotation = Quaternion.Euler(otherVehicle.dockBoneRotation);
                break;
            }
            otherVehicle.dockBoneOffset = dockPoint.localPosition;
            otherVehicle.dockBoneRotation = dockPoint.localRotation.eulerAngles;
            // The vehicle's existing scale is multiplied component-wise by the bind point scale.
            // Example: (2,2,2) with bind scale (1,0.5,1) becomes (2,1,2).
            Vector3 otherLocalScale = otherVehicle.transform.localScale;
            otherVehicle.transform.parent = dockTransform;
            otherVehicle.transform.localPosition = dockPoint.localPosition;
            otherVehicle.transform.localRotation = dockPoint.localRotation;
            otherVehicle.transform.localScale = Vector3.Scale(dockPoint.localScale, otherLocalScale);
        }
        else
        {
            // When no bone matches, the vehicle is left without its parent or offsets changed.
            UnityEngine.Debug.LogWarning("No transform with name '" + otherVehicle.dockBone + "' found");
        }
    }

    public void HideVehicle()
    {
        if (vehicle != null)
        {
            vehicle.Hide();
        }
    }

    public void ShowVehicle()
    {
        if (vehicle != null)
        {
            vehicle.Show();
        }
    }

    public Transform FindBone(string boneName)
    {
        return FindBone(boneName, avatarSkeletonRootTransform);
    }

    /// <summary>
    /// Depth-first search that checks the node itself first, then its children from last to first.
    /// With duplicate names, a match under a later child wins. Returns null when nothing matches.
    /// </summary>
    public Transform FindBone(string boneName, Transform rootTransform)
    {
        if (rootTransform.name == boneName)
        {
            return rootTransform;
        }
        for (int i = rootTransform.childCount - 1; i >= 0; i--)
        {
            Transform possibleBone = FindBone(boneName, rootTransform.GetChild(i));
            if (possibleBone != null)
            {
                return possibleBone;
            }
        }
        return null;
    }

    protected void UpdateFlags()
    {
        flags.UpdateFlags(Time.deltaTime);
        OnUpdateFlags();
    }

    /// <summary>
    /// Uses the death type already stored in flags.
    /// </summary>
    public void Kill(int maxDismemberment)
    {
        UnityEngine.Debug.Log("死亡 " + flags.deathType);
        Kill(flags.deathType, maxDismemberment);
    }

    /// <summary>
    /// A reaper death clears the gold-world flag. Health 0 makes Alive false before the subclass's
    /// OnKilled runs.
    /// </summary>
    public void Kill(AvatarDeathType deathType, int maxDismemberment)
    {
        UnityEngine.Debug.Log("死亡 " + deathType);
        if (deathType == AvatarDeathType.KilledByReaper)
        {
            MissionMonthDayManager.isGoldWorld = false;
        }
        flags.health = 0;
        flags.deathType = deathType;
        flags.maxDismemberment = maxDismemberment;
        OnKilled();
    }

    protected virtual void OnKilled()
    {
    }

    /// <summary>
    /// Rail hits are passed to the rail and to flags at most once per 1000 ms of wall-clock time.
    /// Every hit, rail or not, is still checked as a possible item, vehicle or damager.
    /// </summary>
    private void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (hit.collider.gameObject.tag == "Rail")
        {
            TimeSpan timeSinceLastRailHit = DateTime.Now - lastRailCollisionTimeStamp;
            if (timeSinceLastRailHit.TotalMilliseconds > 1000.0)
            {
                lastRailCollisionTimeStamp = DateTime.Now;
                RailNew hitRail = hit.collider.gameObject.GetComponent<RailNew>();
                if (hitRail != null)
                {
                    hitRail.OnCollisionEnterWithAvatar(hit.point);
                    flags.RailHit(hitRail);
                }
            }
        }
        CheckCollisionAgainstCollider(hit.collider);
    }

    private void OnTriggerEnter(Collider other)
    {
        ColliderEnabler colliderEnabler = other.GetComponent<ColliderEnabler>();
        // A collider with a ColliderEnabler only gets its Hit call and skips all other collision
        // handling.
        if ((bool)colliderEnabler)
        {
            colliderEnabler.Hit();
        }
        else
        {
            CheckCollisionAgainstCollider(other);
        }
    }

    /// <summary>
    /// Priority order: an item first, then an equippable vehicle not already held in either slot,
    /// then any collider on layer 15 as a damager.
    /// </summary>
    private void CheckCollisionAgainstCollider(Collider other)
    {
        Item item = GetItemFromCollider(other);
        if (item != null)
        {
            ItemHit(item, other);
            return;
        }
        Vehicle otherVehicle = other.GetComponent<Vehicle>();
        if (otherVehicle != null)
        {
            if (otherVehicle != vehicle && otherVehicle != vehicleJetpack && otherVehicle.CanBeEquipped)
            {
                flags.VehicleHit(otherVehicle);
            }
        }
        else if (other.gameObject.layer == 15)
        {
            OnAvatarHitDamager(other);
        }
    }

    /// <summary>
    /// Looks for an Item on the collider, its parent and its grandparent, returning the first found
    /// or null.
    /// </summary>
    private Item GetItemFromCollider(Collider collider)
    {
        Item item = collider.GetComponent<Item>();
        if (item == null)
        {
            Transform colliderTransformParent = collider.transform.parent;
            if ((bool)colliderTransformParent)
            {
                item = colliderTransformParent.GetComponent<Item>();
                if (item == null)
                {
                    colliderTransformParent = colliderTransformParent.parent;
                    if ((bool)colliderTransformParent)
                    {
                        item = colliderTransformParent.GetComponent<Item>();
                    }
                }
            }
        }
        return item;
    }

    /// <summary>
    /// Layer 15 on either the item or the collider means a damaging hit. Otherwise only a
    /// non-trigger collider makes a non-damaging hit. Trigger items only update lastItemHit.
    /// </summary>
    public void ItemHit(Item item, Collider collider)
    {
        item.HitByAvatar(this, collider);
        flags.lastItemHit = item;
        flags.lastItemHitTime = Time.time;
        if (item.gameObject.layer == 15 || (collider != null && collider.gameObject.layer == 15))
        {
            OnAvatarHitDamager(item);
        }
        else if (collider != null && !collider.isTrigger)
        {
            OnAvatarHitItem(item, null, false);
        }
    }

    public void AvatarAccessoryChanged()
    {
        OnAvatarAccessoryChanged();
    }

    public void AvatarHit(Avatar otherAvatar)
    {
        OnAvatarHitAvatar(otherAvatar);
    }

    public bool ResistsHitWall()
    {
        return vehicle != null && vehicle.resistsHitWall;
    }

    /// <summary>
    /// Returns true when the hit is absorbed; callers kill the avatar on false. If a damaging item
    /// is not destroyableByAvatar, every protection check is skipped and the call returns false.
    /// For non-damaging hits (damage false), shields and luck are never tried, so without earlier
    /// protection nothing else happens.
    /// </summary>
    protected bool OnAvatarHitItem(Item item, Collider collider, bool damage)
    {
        bool isProtected = false;
        bool resolvedAsHit = true;
        bool hittingActiveItem = damage && item != null && !item.destroyableByAvatar;
        // Remembered sources expire SAME_ITEM_DAMAGE_INVULNERABILITY_DURATION after the last one
        // was stored.
        if (lastDamagingItems.Count > 0 || lastDamagingColliders.Count > 0)
        {
            if (lastDamageTime + SAME_ITEM_DAMAGE_INVULNERABILITY_DURATION < Time.time)
            {
                lastDamagingItems.Clear();
                lastDamagingColliders.Clear();
            }
        }
        if (!hittingActiveItem)
        {
            // A repeat hit from a remembered source is absorbed and returns early, with no
            // slowdown or destruction.
            if ((item != null && lastDamagingItems.Contains(item)) || (collider != null && lastDamagingColliders.Contains(collider)))
            {
                isProtected = true;
                resolvedAsHit = false;
            }
            else if (flags.damageInvulnerabilityTime > 0f)
            {
                isProtected = true;
                if (vehicle == null || vehicle.damageResistance == 0)
                {
                    resolvedAsHit = false;
                }
            }
            else if (vehicle != null && vehicle.damageResistance > 0)
            {
                if (damage || (item != null && item.itemType == ItemType.Trap))
                {
                    vehicle.VehicleDamaged();
                }
                isProtected = true;
            }
            else if (damage && (CanUseShields() || IsOnAutopilot))
            {
                flags.SetDamageInvulnerabilityTime(attributes.ShieldInvulnerabilityTime);
                flags.UseShieldAll++;
                flags.usedShieldsSinceLastDead++;
                inventory.ConsumeShield();
                if (IsPlayer)
                {
                    MissionEventFactory.DispatchMissionEvent("shieldused", 1);
                    MonoBehaviorSingleton<SoundManager>.Instance.PlayFx(SndIdInGame.SND_SHIELD_USE);
                }
                MonoBehaviorSingleton<ParticleSystemManager>.Instance.PlayShieldEffect(trans);
                isProtected = true;
            }
            // Luck is the last chance, tried only for damaging hits that no earlier rule absorbed.
            if (damage && !isProtected && TryLuck())
            {
                isProtected = true;
                flags.SetDamageInvulnerabilityTime(attributes.LuckyBreakInvulnerabilityTime);
            }
        }
        if (isProtected)
        {
            // Only damaging or trap hits are remembered, and each source only once. The item is
            // stored when present, otherwise the collider, and the timer restarts.
            if ((damage || (item != null && item.itemType == ItemType.Trap)) && !(item != null && lastDamagingItems.Contains(item)) && !(collider != null && lastDamagingColliders.Contains(collider)))
            {
                if (item != null)
                {
                    lastDamagingItems.Add(item);
                }
                else
                {
                    lastDamagingColliders.Add(collider);
                }
                lastDamageTime = Time.time;
            }
        }
        // From here on the hit was absorbed and counts as a hit.
        if (!isProtected || !resolvedAsHit)
        {
            return isProtected;
        }
        if (item != null && item.destroyableByAvatar)
        {
            if (IsPlayer)
            {
                // The cast to PlayerAvatar happens only when IsPlayer is true.
                if (((PlayerAvatar)this).ActiveVehicleType == VehicleType.Snowball && item.itemType == ItemType.Trap)
                {
                    flags.DestroyTrapsOnSnowball++;
                    flags.DestroyTrapsOnSnowballAll++;
                    flags.DestroyTrapsOnSnowballLife++;
                }
                ((PlayerAvatar)this).adrenaline.AddBonus(MonoBehaviorSingleton<DifficultyParameters>.Instance.GetParametersByDifficulty().adrTrapDestroy);
            }
            item.DestroyByAvatar(this);
        }
        // Keeps the direction but drops the speed to physics' minimum speed.
        if (physics.velocity.magnitude > 0f)
        {
            physics.velocity = physics.velocity.normalized * physics.GetMinSpeed();
        }
        else
        {
            physics.velocity = Vector3.zero;
        }
        return isProtected;
    }

    public bool CanUseShields()
    {
        return inventory.GetShields() > 0;
    }

    public bool CanUseSafetySprings()
    {
        return inventory.GetSafetySprings() > 0;
    }

    /// <summary>
    /// A clover can help only once per life, and only while one is in stock.
    /// </summary>
    public bool CanUseLuckyBreakClover()
    {
        return flags.usedLuckyBreaksSinceLastDead == 0 && inventory.GetLuckyBreakClovers() > 0;
    }

    /// <summary>
    /// The chance is Luck, plus LuckCloverAdd while a clover is usable, and it succeeds when
    /// Random.value exceeds 1 minus that chance. Example: 0.1 + 0.2 succeeds on values above 0.7,
    /// about 30% of the time. A clover is consumed only on success.
    /// </summary>
    public bool TryLuck()
    {
        float luckChance = attributes.Luck;
        if (CanUseLuckyBreakClover())
        {
            luckChance += attributes.LuckCloverAdd;
        }
        if (UnityEngine.Random.value > 1f - luckChance)
        {
            if (CanUseLuckyBreakClover())
            {
                inventory.ConsumeLuckyBreakClover();
                flags.usedLuckyBreaksSinceLastDead++;
            }
            if (IsPlayer)
            {
                MissionEventFactory.DispatchMissionEvent("gotluckybreak", 1);
                MonoBehaviorSingleton<SoundManager>.Instance.PlayFx(SndIdInGame.SND_LUCKY_BREAK);
                MonoBehaviorSingleton<ParticleSystemManager>.Instance.PlayLuckyBreakEffect(trans);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Unabsorbed item damage kills with the item's own dismemberment limit.
    /// </summary>
    protected void OnAvatarHitDamager(Item item)
    {
        if (!OnAvatarHitItem(item, null, true))
        {
            Kill(item.maxDismemberment);
        }
    }

    /// <summary>
    /// The death type comes from the collider tag: impaling allows 0 dismemberment, other deaths
    /// allow 1. A player's spear hit is reported even when the hit was absorbed.
    /// </summary>
    protected void OnAvatarHitDamager(Collider collider)
    {
        if (!OnAvatarHitItem(null, collider, true))
        {
            AvatarDeathType deathType = GetDeathReasonFromCollider(collider);
            Kill(deathType, (deathType != AvatarDeathType.Impale) ? 1 : 0);
        }
        if (IsPlayer && collider.GetComponent<Spear>() != null)
        {
            collider.GetComponent<Spear>().HitPlayer();
        }
    }

    private AvatarDeathType GetDeathReasonFromCollider(Collider collider)
    {
        string tag = collider.tag;
        if (tag == "Spear")
        {
            return AvatarDeathType.Impale;
        }
        if (tag == "Lightning")
        {
            return AvatarDeathType.Electrocuted;
        }
        return AvatarDeathType.Cut;
    }

    protected virtual void OnAvatarHitAvatar(Avatar otherAvatar)
    {
    }

    /// <summary>
    /// Does nothing without a prefab or while a bolt already exists. The bolt is parented at the
    /// avatar's origin and the model is hidden.
    /// </summary>
    public void ReplaceAvatarWithBolt()
    {
        Debuger.Log("冲刺代替*************");
        if (warpBoltPrefab != null && warpBolt == null)
        {
            warpBolt = (GameObject)UnityEngine.Object.Instantiate(warpBoltPrefab);
            warpBolt.transform.parent = trans;
            warpBolt.transform.localPosition = Vector3.zero;
            warpBolt.transform.localRotation = Quaternion.identity;
            avatarGameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Plays the bolt's particles before destroying it, then shows the model again.
    /// </summary>
    public void RemoveBolt()
    {
        if (warpBolt != null)
        {
            warpBolt.GetComponent<Bolt>().PlayParticles();
            UnityEngine.Object.Destroy(warpBolt);
            warpBolt = null;
            avatarGameObject.SetActive(true);
        }
    }

    protected virtual void OnVehicleEquipped(Vehicle vehicle, Vehicle previousVehicle)
    {
    }

    protected virtual void OnReset(bool newGame)
    {
    }

    protected virtual void OnIncreaseTravelledDistance(float amount)
    {
    }

    protected virtual void OnAddPoints(int amount)
    {
    }

    protected virtual void OnAddSkullies(int amount, PickupLocationType skullyLocation)
    {
    }

    protected virtual void OnEndAirTime(float duration)
    {
    }

    protected virtual void OnUpdateFlags()
    {
    }

    protected virtual void OnFixedUpdate()
    {
    }

    protected virtual void OnUpdate()
    {
    }

    protected virtual void OnAvatarAccessoryChanged()
    {
    }

    private void OnDrawGizmosSelected()
    {
        OnDrawGizmos();
    }

    /// <summary>
    /// Draws the last below-hit point, with the surface normal in white and the surface forward in
    /// red, next to the avatar's up in magenta and forward in green.
    /// </summary>
    private void OnDrawGizmos()
    {
        if ((bool)physics && physics.lastChunkBelowHitInfo.chunk != null)
        {
            TrackChunkHitInfo trackChunkHitInfo = physics.lastChunkBelowHitInfo;
            Gizmos.color = Color.blue;
            Gizmos.DrawSphere(trackChunkHitInfo.hitPoint, 0.25f);
            Gizmos.color = Color.white;
            Gizmos.DrawLine(trackChunkHitInfo.hitPoint, trackChunkHitInfo.hitPoint + trackChunkHitInfo.hitNormal * 2f);
            Gizmos.color = Color.red;
            Gizmos.DrawLine(trackChunkHitInfo.hitPoint, trackChunkHitInfo.hitPoint + trackChunkHitInfo.hitForward * 2f);
            Gizmos.color = Color.magenta;
            Gizmos.DrawLine(trackChunkHitInfo.hitPoint, trackChunkHitInfo.hitPoint + trans.up * 2f);
            Gizmos.color = Color.green;
            Gizmos.DrawLine(trackChunkHitInfo.hitPoint, trackChunkHitInfo.hitPoint + trans.forward * 2f);
        }
    }

    /// <summary>
    /// Only acts when the model is not already under the hanging transform. It resets that
    /// transform, then places the model so it stays at the world point its default offset under
    /// trans gives.
    /// </summary>
    public void MoveAvatarInsideFlyingHangingTransform()
    {
        if (avatarGameObject.transform.parent != FlyingHangingTransform)
        {
            FlyingHangingTransform.localRotation = Quaternion.identity;
            FlyingHangingTransform.localPosition = flyingHangingTransformDefaultPosition;
            avatarGameObject.transform.parent = FlyingHangingTransform;
            avatarGameObject.transform.localRotation = avatarGameObjectDefaultRotation;
            avatarGameObject.transform.localPosition = FlyingHangingTransform.InverseTransformPoint(trans.TransformPoint(avatarGameObjectDefaultPosition));
        }
    }

    public void RemoveAvatarFromFlyingHangingTransform()
    {
        ResetAvatarTransform();
    }

    /// <summary>
    /// Reparents to trans only when needed, but always restores the default local position and
    /// rotation.
    /// </summary>
    public void ResetAvatarTransform()
    {
        if (avatarGameObject.transform.parent != trans)
        {
            avatarGameObject.transform.parent = trans;
        }
        avatarGameObject.transform.localPosition = avatarGameObjectDefaultPosition;
        avatarGameObject.transform.localRotation = avatarGameObjectDefaultRotation;
    }

    public void HideAvatar()
    {
        avatarGameObject.SetActive(false);
    }

    public void ShowAvatar()
    {
        avatarGameObject.SetActive(true);
    }

    /// <summary>
    /// The snowboard renderer is optional; without it these calls do nothing.
    /// </summary>
    public void HideSnowboard()
    {
        if ((bool)avatarSnowboardRenderer)
        {
            avatarSnowboardRenderer.enabled = false;
        }
    }

    public void ShowSnowboard()
    {
        if ((bool)avatarSnowboardRenderer)
        {
            avatarSnowboardRenderer.enabled = true;
        }
    }

    /// <summary>
    /// Gives the side of the avatar relative to a plane through the other transform, with the
    /// current waypoint tangent as its normal. It returns 1 on the positive side and -1 otherwise,
    /// including exactly on the plane.
    /// </summary>
    public float GetSmackDirection(Transform other)
    {
        Vector3 playerPosition = trans.position;
        Vector3 otherPosition = other.position;
        float playerDistance = MathUtils.PointPlaneDistance(otherPosition, physics.lastChunkBelowHitInfo.waypoint.tangent, playerPosition);
        if (playerDistance > 0f)
        {
            return 1f;
        }
        return -1f;
    }

    public void StartRace()
    {
        // A player holding any vehicle, meaning a type other than the enum's zero value, starts in
        // the vehicle-switch sliding state; everyone else starts in plain sliding.
        if (IsPlayer && ActiveVehicleType != 0)
        {
            avatarStateMachine.SwitchTo(ActionCode.SLIDING_VEHICLE_SWITCH);
        }
        else
        {
            avatarStateMachine.SwitchTo(ActionCode.SLIDING);
        }
    }
}
