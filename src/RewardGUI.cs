/*
 * Shows one reward at a time in a reward panel. Mob reward overloads turn a FredMobRewardType and
 * a text item id into a RewardsManager type and number, then call ShowReward. ShowReward hides
 * every mesh and the icon, destroys any previous model, and turns on the single display that fits
 * the reward. Gear shop items get a prefab copy placed under ModelContainer, other shop items show
 * an icon, and counted rewards show a mesh with a count text.
 */
using System;

using UnityEngine;


public class RewardGUI : MonoBehaviour
{
    public GUI3DText RewardDescription;
    public GameObject RewardBucks;
    public GameObject RewardSkullies;
    public GameObject ShieldMesh;
    public GameObject CloverMesh;
    public GameObject SafetySpringMesh;
    public GameObject ResurrectMesh;
    public GameObject ScarfMesh;
    public GameObject EarlyStartMesh;
    public GameObject ModelContainer;
    public GUI3DObject ItemIcon;

    /// <summary>
    /// The gear model made by the last ShowReward. This component owns it and destroys it on the
    /// next ShowReward or on OnDisable.
    /// </summary>
    private GameObject model;

    public void OnDisable()
    {
        // Destroying on disable means a hidden panel does not keep the model copy alive.
        if(model)
        {
            GameObject.Destroy(model);
            model=null;
        }
    }

    /// <summary>
    /// Forwards the reward type, item id and count stored on the mob data.
    /// </summary>
    public void ShowMobReward(FredMobData mobData)
    {
        ShowMobReward( mobData.RewardType, mobData.RewardItemId, mobData.RewardItemCount );
    }

    /// <summary>
    /// Same as the FredMobData overload, reading from a reward record instead.
    /// </summary>
    public void ShowMobReward(FredMobRewardData mobRewardData)
    {
        ShowMobReward( mobRewardData.RewardType, mobRewardData.RewardItemId, mobRewardData.RewardItemCount );
    }

    public void ShowMobReward(FredMobRewardType mobRewardType, string mobRewardItemId, int mobRewardItemCount)
    {
        // Any FredMobRewardType without a case below stays None.
        RewardsManager.RewardType theType = RewardsManager.RewardType.None;
    
        switch (mobRewardType)
        {
        case FredMobRewardType.BUCKS:
            theType = RewardsManager.RewardType.Bucks;
            break;
        case FredMobRewardType.SKULLIES:
            theType = RewardsManager.RewardType.Skullies;
            break;
        case FredMobRewardType.SHOP_ITEM:
            theType = RewardsManager.RewardType.ShopItem;
            break;
        case FredMobRewardType.SHIELD:
            theType = RewardsManager.RewardType.Shield;
            break;
        case FredMobRewardType.SAFETY_SPRING:
            theType = RewardsManager.RewardType.SafetySpring;
            break;
        case FredMobRewardType.CLOVER:
            theType = RewardsManager.RewardType.Clover;
            break;
        case FredMobRewardType.SCARF:
            theType = RewardsManager.RewardType.Scarf;
            break;
        case FredMobRewardType.EARLY_START:
            theType = RewardsManager.RewardType.EarlyStart;
            break;
        }

        // With None, ShowReward is not called, so whatever the panel showed before stays on
        // screen.
        if(theType != RewardsManager.RewardType.None)
        {
            int rewardItemId;
            // A non-numeric id falls back to 0, e.g. "42" gives 42 while "abc" gives 0.
            if(!int.TryParse(mobRewardItemId, out rewardItemId))
            {
                rewardItemId = 0;
            }
            ShowReward(theType, rewardItemId, mobRewardItemCount);
        }
    }

    public void ShowReward(RewardsManager.Reward reward)
    {
        // Unpacks a RewardsManager.Reward into the three-argument form.
        ShowReward(reward.Type, reward.ItemId, reward.Count);
    }

    /// <summary>
    /// Resets the panel, then shows exactly one reward display chosen by rewardType.
    /// </summary>
    public void ShowReward(RewardsManager.RewardType rewardType, int rewardItemId, int rewardItemCount)
    {
        // Every mesh and the icon are hidden first, so only the case below can turn one back on.
        RewardBucks.SetActive(false);
        RewardSkullies.SetActive(false);
        ShieldMesh.SetActive(false);
        EarlyStartMesh.SetActive(false);
        ResurrectMesh.SetActive(false);
        SafetySpringMesh.SetActive(false);
        CloverMesh.SetActive(false);
        ScarfMesh.SetActive(false);
        
        ItemIcon.SetVisible(false);
        // The previous model is destroyed before a new one may be made, so at most one model
        // exists at a time.
        if(model)
        {
            GameObject.Destroy(model);
            model=null;
        }

        switch (rewardType)
        {
            case RewardsManager.RewardType.ShopItem:
                // If the id is not in the shop, nothing is shown and the description is cleared
                // below.
                ItemInfo itemInfo = Shop.Instance.GetItem(rewardItemId);
                if (itemInfo != null)
                {
                    // Gear items are shown as a 3D model, and any other item as a flat icon.
                    if(itemInfo is GearInfo)
                    {
                        GearInfo itemGearInfo = (GearInfo)itemInfo;

                        // The path is "Character/" plus the tag folder plus the prefab name: tag
                        // "Hat" with name N loads "Character/Hat/N", and tag "AirMount" loads
                        // "Character/Bird/N".
                        string prefabPath = "Character/";
                        string prefabName = AccessoryManager.UnskinString(itemGearInfo.Prefab);
                        if(itemGearInfo.Tag == "AirMount")
                        {
                            prefabPath += "Bird/";
                        } else {
                            prefabPath += itemGearInfo.Tag+"/";
                        }
                        GameObject prefab =  Resources.Load(prefabPath + prefabName) as GameObject;
                        if(prefab != null)
                        {
                            model = Instantiate(prefab) as GameObject;
                            if(model != null)
                            {
                                // Scripts are removed from the root and from all children,
                                // including inactive ones, so the copy is only visual and runs
                                // none of the prefab's behaviour.
                                MonoBehaviour[] monos = model.GetComponents<MonoBehaviour>();
                                foreach(MonoBehaviour mono in monos)
                                {
                                    Destroy(mono);
                                }
                                monos = model.GetComponentsInChildren<MonoBehaviour>(true);
                                foreach(MonoBehaviour mono in monos)
                                {
                                    Destroy(mono);
                                }

                                // Only the root's layer is set here; each renderer's object is
                                // moved to the same layer in the loop below.
                                model.layer = LayerMask.NameToLayer("GUISpecial");

                                string prefabPicturePath = AccessoryManager.GetTexturePathFromItemInfo(itemGearInfo);
                                // The reskin happens only when a texture exists at the path built
                                // from the item; otherwise the prefab keeps its own look.
                                Texture2D targetTexture = Resources.Load(prefabPicturePath) as Texture2D;
                                if(targetTexture != null)
                                {
                                    CharBuilder.RecursiveReskin(model.transform, targetTexture, false);
                                }

                                Renderer[] renders = model.GetComponentsInChildren<Renderer>();
                                if(renders != null)
                                {
                                    foreach(Renderer render in renders)
                                    {
                                        render.gameObject.layer = model.layer;
                                        // Each renderer gets its own material copy. Changing the
                                        // tint on a shared material would change every other
                                        // object using that material asset.
                                        render.sharedMaterial = new Material(render.sharedMaterial);
                                        render.sharedMaterial.SetColor("_TintColor", Color.white);
                                    }
                                }
                                // The model is parented, then its local transform is reset, so it
                                // sits at the container's origin before the per-tag adjustments
                                // below.
                                model.transform.parent = ModelContainer.transform;
                                model.transform.localScale=Vector3.one;
                                model.transform.localPosition= Vector3.zero;
                                model.transform.localRotation= Quaternion.identity;

                                // Tags not listed keep the identity transform; the listed ones get
                                // fixed offsets, e.g. a Snowmobile is shown at half size, 0.2
                                // below the container origin.
                                switch(itemGearInfo.Tag)
                                {
                                    case "Jetpack":
                                        model.transform.localRotation= Quaternion.Euler(270,0,0);
                                        break;
                                    case "Snowmobile":
                                        model.transform.localScale = Vector3.one * 0.5f;
                                        model.transform.localPosition = new Vector3(0, -0.2f, 0);
                                        break;
                                    case "Snowboard":
                                        model.transform.localScale = Vector3.one * 0.8f;
                                        model.transform.localPosition = new Vector3(-0.1f, 0.38f, -0.4f);
                                        model.transform.localRotation=Quaternion.Euler(25,0,40);
                                        break;
                                    case "Hat":
                                        model.transform.localScale = Vector3.one * 0.9f;
                                        model.transform.localPosition = new Vector3(0, 0.5f, 0);
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // The icon comes from the item's picture group and name. Its size is
                        // zeroed so it picks up the size of the new skin.
                        GUI3DSkinType skinType = GUI3DGlobalParameters.Instance.GetSkinType(itemInfo.PictureGroup, itemInfo.PictureName);
                        ItemIcon.ObjectSize = Vector2.zero;
                        ItemIcon.RefreshMaterial(skinType);
                        ItemIcon.SetVisible(true);
                    }
                }
                // Gear and icon items both use the shop item's name, and a missing item gives an
                // empty description.
                RewardDescription.Text = itemInfo != null ? itemInfo.Name : string.Empty;
                break;

            case RewardsManager.RewardType.Shield:
                if (ShieldMesh != null)
                {
                    ShieldMesh.SetActive(true);
                }
                // The text uses the count, e.g. a count of 3 gives "3 Shields!"; the other counted
                // rewards below follow the same pattern.
                RewardDescription.Text =string.Format("{0} Shields!",rewardItemCount);
                break;

            case RewardsManager.RewardType.EarlyStart:
                if (ShieldMesh != null)
                {
                    EarlyStartMesh.SetActive(true);
                }
                RewardDescription.Text =string.Format("{0} Early Starts!",rewardItemCount);
                break;

            case RewardsManager.RewardType.NOT_USED_Resurrect:
                if (ResurrectMesh != null)
                {
                    ResurrectMesh.SetActive(true);
                }
                RewardDescription.Text =string.Format("{0} Resurrects!",rewardItemCount);
                break;
            case RewardsManager.RewardType.SafetySpring:
                if(SafetySpringMesh != null)
                {
                    SafetySpringMesh.SetActive(true);
                }
                RewardDescription.Text =string.Format("{0} Safety Springs!",rewardItemCount);
                break;
            case RewardsManager.RewardType.Clover:
                if(CloverMesh != null)
                {
                    CloverMesh.SetActive(true);
                }
                RewardDescription.Text =string.Format("{0} Clovers!",rewardItemCount);
                break;
            
            case RewardsManager.RewardType.Scarf:
                if(ScarfMesh != null)
                {
                    ScarfMesh.SetActive(true);
                    // The id must belong to a GearInfo shop item, because it is cast to GearInfo
                    // to read its prefab name for the scarf texture.
                    int scarfId = System.Convert.ToInt32(rewardItemId);
                    ItemInfo itemScarfInfo =  Shop.Instance.GetItem(scarfId);
                    string scarfName = ((GearInfo)itemScarfInfo).Prefab;
                    Texture scarfTexture = AccessoryManager.Instance.GetAccessoryPrefabSkinTexture(scarfName);
                    if(scarfTexture)
                    {
                        CharBuilder.RecursiveReskin(ScarfMesh.transform, scarfTexture, false);
                    }
                    
                    // The scarf's materials are copied and tinted white the same way as the gear
                    // model's, so shared materials stay unchanged.
                    Renderer[] renders = ScarfMesh.GetComponentsInChildren<Renderer>();
                    foreach(Renderer renderer in renders)
                    {
                        renderer.sharedMaterial = new Material(renderer.sharedMaterial);
                        renderer.sharedMaterial.SetColor("_TintColor", Color.white);
                    }
                    
                    
                    // The description is set only when ScarfMesh exists; without it, the text
                    // keeps its previous value.
                    RewardDescription.Text =itemScarfInfo.Name;
                }

                break;
            
            case RewardsManager.RewardType.Skullies:
                RewardSkullies.SetActive(true);
                RewardDescription.Text =string.Format("{0} Skullies!",rewardItemCount);
                break;

            case RewardsManager.RewardType.Bucks:
                RewardBucks.SetActive(true);
                // Bucks rewards are labelled as Gems, e.g. a count of 50 shows "50 Gems!".
                RewardDescription.Text = string.Format("{0} Gems!",rewardItemCount);
                break;

            default:
                // Unmatched types, None included, leave everything hidden with an empty
                // description.
                RewardDescription.Text = string.Empty;
                break;
        }
    }
}
