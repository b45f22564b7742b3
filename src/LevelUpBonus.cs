/*
 * Shows the reward granted on a level-up. SetReward adds the reward to the inventory, hides every
 * display slot whose type differs, then fills the matching slot with an icon, a mesh or a spawned
 * 3D model and sets the name text. Initialize hides all slots up front, OnEnable plays the
 * level-up sound, and OnDisable destroys any model SetReward spawned, so that model lives only
 * while the panel is enabled.
 */
using Prime31;
using System;
using UnityEngine;

public class LevelUpBonus : MonoBehaviorSingletonGUI3D<LevelUpBonus>
{
    /// <summary>
    /// One display slot per reward type: Item is a flat GUI icon, ItemMesh a scene object switched
    /// on or off, and either may be left null.
    /// </summary>
    [Serializable]
    public class Reward
    {
        public RewardsManager.RewardType Type;

        public GUI3DObject Item;

        public GameObject ItemMesh;
    }

    public Reward[] Items;

    public GUI3DText Name;

    public GUI3DText BonusCapText;

    public GameObject ModelContainer;

    /// <summary>
    /// Set by SetReward for gear shop items, parented under ModelContainer, and destroyed in
    /// OnDisable.
    /// </summary>
    private GameObject model;

    /// <summary>
    /// Hides every slot so nothing shows before SetReward picks one.
    /// </summary>
    protected override void Initialize()
    {
        for (int i = 0; i < Items.Length; i++)
        {
            if (Items[i].Item != null)
            {
                Items[i].Item.SetVisible(false);
            }
            if (Items[i].ItemMesh != null)
            {
                Items[i].ItemMesh.SetActive(false);
            }
        }
    }

    private void OnEnable()
    {
        MonoBehaviorSingleton<SoundManager>.Instance.PlayGui(SndIdInGame.SND_LEVEL_UP);
    }

    private void OnDisable()
    {
        if ((bool)model)
        {
            UnityEngine.Object.Destroy(model);
        }
        // Cleared even when Destroy ran, so a later disable does not touch a destroyed object.
        model = null;
    }

    /// <summary>
    /// With a null reward nothing is added, every slot is hidden, BonusCapText is cleared, and Name
    /// keeps its old text because of the early return below.
    /// </summary>
    public void SetReward(RewardsManager.Reward reward)
    {
        if (reward != null)
        {
            RewardsManager.AddRewardToInventory(reward);
        }
        // Slots whose type matches are skipped, not hidden, and num ends on the last match. For
        // example, with types [Bucks, Shield, Bucks] and a Bucks reward, slot 1 is hidden and num
        // is 2.
        int num = 0;
        BonusCapText.Text = string.Empty;
        for (int i = 0; i < Items.Length; i++)
        {
            if (reward != null && Items[i].Type == reward.Type)
            {
                num = i;
                continue;
            }
            if (Items[i].Item != null)
            {
                Items[i].Item.SetVisible(false);
            }
            if (Items[i].ItemMesh != null)
            {
                Items[i].ItemMesh.SetActive(false);
            }
        }
        // When no slot matches, num stays 0 and the type check fails, so the method returns. Items
        // must hold at least one entry when reward is non-null, because Items[0] is read here.
        if (reward == null || Items[num].Type != reward.Type)
        {
            return;
        }
        switch (reward.Type)
        {
            // Gear items get an instantiated 3D model, and any other shop item is shown through
            // the slot's HD icon.
            case RewardsManager.RewardType.ShopItem:
                {
                    ItemInfo item = MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(reward.ItemId);
                    if (item != null && Items[num].Item != null)
                    {
                        if (item is GearInfo)
                        {
                            GearInfo gearInfo = (GearInfo)item;
                            // The resource path is "Character/", then the tag folder, then the
                            // unskinned prefab name. AirMount is the one tag that maps to the
                            // "Bird" folder, so tag "Hat" gives "Character/Hat/" plus the name.
                            string text = "Character/";
                            string text2 = AccessoryManager.UnskinString(gearInfo.Prefab);
                            if (gearInfo.Tag == "AirMount")
                            {
                                text += "Bird/";
                            }
                            else
                            {
                                text = text + gearInfo.Tag + "/";
                            }
                            GameObject gameObject = Resources.Load(text + text2) as GameObject;
                            if (gameObject != null)
                            {
                                model = (UnityEngine.Object.Instantiate(gameObject) as GameObject);
                                if (model != null)
                                {
                                    string texturePathFromItemInfo = AccessoryManager.GetTexturePathFromItemInfo(gearInfo);
                                    Texture2D texture2D = Resources.Load(texturePathFromItemInfo) as Texture2D;
                                    if (texture2D != null)
                                    {
                                        CharBuilder.RecursiveReskin(model.transform, texture2D);
                                    }
                                    // Only the root takes the GUISpecial layer here, and the loop
                                    // below copies it onto every object that carries a renderer.
                                    model.layer = LayerMask.NameToLayer("GUISpecial");
                                    Renderer[] componentsInChildren = model.GetComponentsInChildren<Renderer>();
                                    if (componentsInChildren != null)
                                    {
                                        Renderer[] array = componentsInChildren;
                                        foreach (Renderer renderer in array)
                                        {
                                            renderer.gameObject.layer = model.layer;
                                            // Each renderer object is offset by IconPos, while the
                                            // root itself is zeroed after parenting.
                                            renderer.gameObject.transform.localPosition = reward.IconPos;
                                            // Each renderer gets its own material copy, so the
                                            // white tint does not change the shared asset
                                            // material.
                                            renderer.sharedMaterial = new Material(renderer.sharedMaterial);
                                            renderer.sharedMaterial.SetColor("_TintColor", Color.white);
                                        }
                                    }
                                    // Only the first MonoBehaviour on the root is removed, and
                                    // components on children stay.
                                    MonoBehaviour component = model.GetComponent<MonoBehaviour>();
                                    if (component != null)
                                    {
                                        UnityEngine.Object.Destroy(component);
                                    }
                                    // Parenting comes first so the scale, rotation and zero
                                    // position below are relative to ModelContainer.
                                    model.transform.parent = ModelContainer.transform;
                                    model.transform.localScale = reward.IconScale;
                                    model.transform.localRotation = reward.Rotation;
                                    model.transform.localPosition = Vector3.zero;
                                }
                            }
                        }
                        else
                        {
                            // Both skin types are resolved and passed to LoadHDMaterial before the
                            // icon is refreshed with the first one.
                            GUI3DSkinType skinType = GUI3DGlobalParameters.Instance.GetSkinType(item.HdPictureGroup, item.HdPictureName);
                            GUI3DSkinType hdSkinType = GUI3DGlobalParameters.Instance.GetSkinType(item.PictureGroup, item.PictureName);
                            GUI3DGlobalParameters.Instance.LoadHDMaterial(skinType, hdSkinType);
                            Items[num].Item.color = Color.white;
                            Items[num].Item.DuplicateMaterial = false;
                            Items[num].Item.ObjectSize = Vector2.zero;
                            Items[num].Item.RefreshMaterial(skinType);
                            Items[num].Item.SetVisible(true);
                        }
                    }
                    // Name is set even when the shop has no item for ItemId or the slot has no
                    // icon.
                    Name.Text = reward.Name;
                    break;
                }
            // These types only switch on their slot's mesh.
            case RewardsManager.RewardType.Shield:
            case RewardsManager.RewardType.NOT_USED_Resurrect:
            case RewardsManager.RewardType.SafetySpring:
            case RewardsManager.RewardType.Clover:
            case RewardsManager.RewardType.EarlyStart:
                if (Items[num].ItemMesh != null)
                {
                    Items[num].ItemMesh.SetActive(true);
                }
                Name.Text = reward.Name;
                break;
            // Unlike the other mesh types, Scarf sets Name only when the slot has a mesh.
            case RewardsManager.RewardType.Scarf:
                if (Items[num].ItemMesh != null)
                {
                    Items[num].ItemMesh.SetActive(true);
                    Name.Text = reward.Name;
                    ItemInfo item2 = MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(reward.ItemId);
                    // The shop item for ItemId is cast straight to GearInfo, so a Scarf reward is
                    // expected to name a gear item.
                    string prefab = ((GearInfo)(object)item2).Prefab;
                    Texture accessoryPrefabSkinTexture = MonoBehaviorSingleton<AccessoryManager>.Instance.GetAccessoryPrefabSkinTexture(prefab);
                    if ((bool)accessoryPrefabSkinTexture)
                    {
                        CharBuilder.RecursiveReskin(Items[num].ItemMesh.transform, accessoryPrefabSkinTexture);
                    }
                    // Passing true includes inactive children, so renderers in disabled parts of
                    // the mesh are tinted too.
                    Renderer[] componentsInChildren2 = Items[num].ItemMesh.GetComponentsInChildren<Renderer>(true);
                    Renderer[] array2 = componentsInChildren2;
                    foreach (Renderer renderer2 in array2)
                    {
                        // Assigning a new material per renderer keeps the tint off the shared
                        // asset.
                        renderer2.material = new Material(renderer2.sharedMaterial);
                        renderer2.material.SetColor("_TintColor", Color.white);
                    }
                }
                break;
            case RewardsManager.RewardType.BonusCap:
                if (Items[num].Item != null)
                {
                    GUI3DSkinType skinType2 = GUI3DGlobalParameters.Instance.GetSkinType("Objects", "BonusCap_Icon");
                    Items[num].Item.ObjectSize = Vector2.zero;
                    Items[num].Item.RefreshMaterial(skinType2);
                    Items[num].Item.SetVisible(true);
                }
                // Count 3 gives "x3". For every other reward type, BonusCapText stays empty from
                // the clear above.
                BonusCapText.Text = "x" + reward.Count;
                Name.Text = reward.Name;
                break;
            // Bucks, ExtraLife and Skullies work like the group above. A type with no case here
            // leaves Name unchanged and keeps the matching slot in its previous state.
            case RewardsManager.RewardType.Bucks:
                if (Items[num].ItemMesh != null)
                {
                    Items[num].ItemMesh.SetActive(true);
                }
                Name.Text = reward.Name;
                break;
            case RewardsManager.RewardType.ExtraLife:
                if (Items[num].ItemMesh != null)
                {
                    Items[num].ItemMesh.SetActive(true);
                }
                Name.Text = reward.Name;
                break;
            case RewardsManager.RewardType.Skullies:
                if (Items[num].ItemMesh != null)
                {
                    Items[num].ItemMesh.SetActive(true);
                }
                Name.Text = reward.Name;
                break;
        }
    }
}
