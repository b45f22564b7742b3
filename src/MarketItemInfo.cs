/*
 * Maps market XML attributes onto ItemInfo for store items: one id per storefront, several price
 * forms, and flags for one-time and day-limited offers.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable] 
public class MarketItemInfo : ItemInfo 
{
	[XmlAttribute("market_id")] public string MarketId { get; set; }
	[XmlAttribute("android_market_id")] public string AndroidMarketId { get; set; }
	[XmlAttribute("bb_market_id")] public string BlackBerryMarketId { get; set; }
	[XmlAttribute("ouya_market_id")] public string OuyaMarketId { get; set; }
	/// <summary>
	/// Local and kreds prices stay raw attribute text, while price_dollars must parse as a float
	/// when deserialized.
	/// </summary>
	[XmlAttribute("price_local")] public string LocalCurrencyPrice { get; set; }
	[XmlAttribute("price_kreds")] public string PriceKreds { get; set; }
	[XmlAttribute("price_dollars")] public float PriceDollars { get; set; }
	[XmlAttribute("one_time")] public bool OneTime { get; set; }
	[XmlAttribute("days")] public int Days { get; set; }
	[XmlAttribute("url")] public string Url { get; set; }
	[XmlAttribute("market")] public bool Market { get; set; }
}
