/*
 * Describes one shop item as read by XmlSerializer: each property comes from the XML attribute
 * named on it, and value pack contents come from child elements. The Upgrades field is the index
 * that GetPrice and GetUpgradeValue use to choose among the numbered price and upgrade-value
 * attributes. GetPrice also scales hard-cash prices by the game's Percent setting.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml;
using System.Xml.Serialization;


/// <summary>
/// XmlRoot names the element only when an ItemInfo is the document root; inside ItemsListInfo, item
/// elements are named by XmlArrayItem.
/// </summary>
[XmlRoot("items")]
[Serializable]
public class ItemInfo : IComparable
{
    // ====================================
	// Properties
	// ====================================
	[XmlAttribute("name")]
	public string Name {get; set;}

	[XmlAttribute("description")]
	public string Description {get; set;}

	[XmlAttribute("hard_cash")]
	public bool HardCash {get; set;}

	/// <summary>
	/// Base price, used at upgrade level 0 and whenever Upgradeable is not positive; price1 to
	/// price4 serve levels 1 to 4.
	/// </summary>
	[XmlAttribute("price")]
	public int OrigPrice {get; set;}

	[XmlAttribute("price1")]
	public int OrigPrice1 {get; set;}

	[XmlAttribute("price2")]
	public int OrigPrice2 {get; set;}

	[XmlAttribute("price3")]
	public int OrigPrice3 {get; set;}

	[XmlAttribute("price4")]
	public int OrigPrice4 {get; set;}

	[XmlAttribute("tag")]
	public string Tag {get; set;}

	[XmlAttribute("id")]
	public int Id {get; set;}

	[XmlAttribute("type")]
	public string Type {get; set;}

    /// <summary>
    /// BuyPopup shows "x" followed by PackCount only for consumable items and blank text otherwise.
    /// </summary>
    [XmlAttribute("consumable")]
	public bool Consumable {get; set;}

	/// <summary>
	/// Any positive value switches GetPrice to the per-level prices; zero or a negative value keeps
	/// OrigPrice.
	/// </summary>
	[XmlAttribute("upgradeable")]
	public int Upgradeable {get; set;}

	/// <summary>
	/// Value at upgrade level 0; upgrade_val_2 to upgrade_val_5 serve levels 1 to 4 in
	/// GetUpgradeValue.
	/// </summary>
	[XmlAttribute("upgrade_val")]
	public float UpgradeVal {get; set;}

	[XmlAttribute("upgrade_val_2")]
	public float UpgradeVal2 {get; set;}

	[XmlAttribute("upgrade_val_3")]
	public float UpgradeVal3 {get; set;}

	[XmlAttribute("upgrade_val_4")]
	public float UpgradeVal4 {get; set;}

	[XmlAttribute("upgrade_val_5")]
	public float UpgradeVal5 {get; set;}

	[XmlAttribute("picture_group")]
	public string PictureGroup {get; set;}

	[XmlAttribute("picture_name")]
	public string PictureName {get; set;}

	[XmlAttribute("hd_picture_group")]
	public string HdPictureGroup {get; set;}

	[XmlAttribute("hd_picture_name")]
	public string HdPictureName {get; set;}

	[XmlAttribute("bg_picture_group")]
	public string BgPictureGroup {get; set;}

	[XmlAttribute("bg_picture_name")]
	public string BgPictureName {get; set;}

	[XmlAttribute("gift_picture_group")]
	public string GiftPictureGroup {get; set;}

	[XmlAttribute("gift_picture_name")]
	public string GiftPictureName {get; set;}

	// Amount of belords in a pack - ei: pack of 2 rockets
	[XmlAttribute("count")]
	public int PackCount {get; set;}

	[XmlAttribute("enabled")]
	public bool Enabled {get; set;}

	// is this item equippable to a gamecharacter
	[XmlAttribute("equippable")]
	public bool Equippable {get; set;}

	// Item can be unequipped - if false then the player must have always have an equipped item from this category
	[XmlAttribute("unequippable")]
	public bool Unequippable {get; set;}

	[XmlAttribute("equip_type")]
	public string EquipType {get; set;}

	[XmlAttribute("offset_x")]
	public int OffsetX {get; set;}

	[XmlAttribute("offset_y")]
	public int OffsetY {get; set;}

	[XmlAttribute("invert_h")]
	public bool InvertH {get; set;}

	// When the item will be disabled - should be based on game mode        // 禁用项目时 - 应该根据游戏模式
	[XmlAttribute("disable_for")]
	public string DisableFor {get; set;}

	[XmlAttribute("min_ios_ver")]
	public short Min_iOS_Ver {get; set;}

	[XmlAttribute("rotation")]
	public int Rotation {get; set;}

	// Rotation of the item when displayed in a popup
	[XmlAttribute("popup_rotation")]
	public int PopupRotation {get; set;}
	
	/// <summary>
	/// BuyPopup divides PopupScale by 100 and uses PopupRotation as degrees, treating zero in
	/// either as no change from the default.
	/// </summary>
	[XmlAttribute("scale")]
	public int Scale {get; set;}
	
	// Scale of the item when displayed in a popup
	[XmlAttribute("popup_scale")]
	public int PopupScale {get; set;}

	// If item is false then this item might include a array of items in it
	[XmlAttribute("value_pack")]
	public bool IsValuePack {get; set;}

	/// <summary>
	/// Each value_pack_item child of the item element becomes one list entry, with no wrapping
	/// element.
	/// </summary>
	[XmlElement("value_pack_item")]
	public List<ValuePackItemInfo> ValuePackItems {get; set;}

	[XmlAttribute("selectable")]
	public bool Selectable {get; set;}

	[XmlAttribute("unselectable")]
	public bool Unselectable {get; set;}

	[XmlAttribute("select_type")]
	public string SelectType {get; set;}

	[XmlAttribute("coming_soon")]
	public bool ComingSoon {get; set;}

	[XmlAttribute("hidden")]
	public bool HiddenItem {get; set;}

	[XmlAttribute("tegra")]
	public bool IsTegraItem {get; set;}

	[XmlAttribute("blackberry")]
	public bool IsBlackberryItem {get; set;}

	[XmlAttribute("show_count")]
	public bool ShowCounter {get; set;}

	[XmlAttribute("skill_picture_group")]
	public string SkillPictureGroup {get; set;}

	[XmlAttribute("skillpicture_name1")]
	public string SkillPictureName1 {get; set;}
	[XmlAttribute("skillpicture_name2")]
	public string SkillPictureName2 {get; set;}

	[XmlAttribute("skillpicture_name3")]
	public string SkillPictureName3 {get; set;}

	[XmlAttribute("skillpicture_name4")]
	public string SkillPictureName4 {get; set;}

	[XmlAttribute("skillpicture_name5")]
	public string SkillPictureName5 {get; set;}

	[XmlAttribute("skill1_id")]
	public int Skill1Id {get; set;}

	[XmlAttribute("skill2_id")]
	public int Skill2Id {get; set;}

	[XmlAttribute("skill3_id")]
	public int Skill3Id {get; set;}

	[XmlAttribute("skill4_id")]
	public int Skill4Id {get; set;}

	[XmlAttribute("skill5_id")]
	public int Skill5Id {get; set;}

	[XmlAttribute("AddCoin_percent")]
	public float AddCoin_percent {get; set;}

	[XmlAttribute("AddScore_percent")]
	public float AddScore_percent {get; set;}

	[XmlAttribute("Pre_ID")]
	public int Pre_ID {get; set;}

	// Google Play Store SDK purchase
	// Consult online documentation for details
	[XmlAttribute("sdkBuy")]
	public bool SDKBuy {get; set;}

	[XmlAttribute("sdkID")]
	public string SDKID {get; set;}

    //Special skill item
    [XmlAttribute("specialSkillId")]
    public int specialSkillId { get; set; }

    [XmlAttribute("specialSkillUpgradeNo")]
    public int specialSkillUpgradeNo { get; set; }

	// ====================================
	// Methods
	// ====================================
	public bool Purchased;
	/// <summary>
	/// Upgrade level index: values 0 to 4 select a tier, and any other value falls back to the
	/// level 0 price and value.
	/// </summary>
	public int Upgrades;
	public int Count;
	public bool Equipped;
	public bool Selected;

	/// <summary>
	/// Returns the value for the current level, e.g. Upgrades 2 returns UpgradeVal3.
	/// </summary>
	public float GetUpgradeValue() {
		switch (Upgrades) {
			case 0:
				return this.UpgradeVal;
			case 1:
				return this.UpgradeVal2;
			case 2:
				return this.UpgradeVal3;
			case 3:
				return this.UpgradeVal4;
			case 4:
				return this.UpgradeVal5;
			default:
				return this.UpgradeVal;
		}
	}

	// Get the item's price based on it's HardCash flag or
	// the local price from the Market
	public float GetPrice()
	{
		// Hard-cash prices use GameData.Percent clamped to 0.75–5, or 1 when no GameData instance
		// exists; soft-cash prices keep a scalar of 1. E.g. OrigPrice 20 with Percent 10 gives 20
		// × 5 = 100.
		float scalar = 1.0f;
		if (HardCash)
		{
			if (GameDataBase<GameData>.Instance != null)
				scalar = GameDataBase<GameData>.Instance.Percent;	

			// Ensure percent is valid
			scalar = Mathf.Clamp(scalar, 0.75f, 5f);
		}
		
		// With Upgradeable 1 and Upgrades 3 the result is OrigPrice3 × scalar; Upgrades above 4
		// skip the switch and reach the OrigPrice return.
		if (Upgradeable > 0) {
			switch (Upgrades) {
				case 0:
					return this.OrigPrice * scalar;
				case 1:
					return this.OrigPrice1 * scalar;
				case 2:
					return this.OrigPrice2 * scalar;
				case 3:
					return this.OrigPrice3 * scalar;
				case 4:
					return this.OrigPrice4 * scalar;
			}
		}		
		return this.OrigPrice * scalar;		
	}
	
	/// <summary>
	/// Items are equal only by Id, and the argument must be an ItemInfo for the cast to succeed.
	/// </summary>
	public int CompareTo(object obj) {
		if (((ItemInfo)obj).Id == this.Id) {
				return 0;
		}
		return -1;		
	}
}
