/*
 * Describes a sale window with a percentage discount and an optional item id, where -1 means no
 * specific item.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

public class OnSale
{
    public DateTime FromDate;
    public DateTime ToDate;
    public float Discount;
	public int ItemId;
    public int RealDiscount;

    public OnSale()
    {
    }

    public OnSale(DateTime fromDate, DateTime to, float discount, int itemId)
    {
        FromDate = fromDate;
        ToDate = to;
        // Stores Discount as a price multiplier: 30 becomes 0.7 while RealDiscount keeps 30, and
        // 12.5 gives 0.875 with RealDiscount 12 by truncation.
        Discount = (100.0f - discount) / 100.0f;
		ItemId = itemId;
        RealDiscount = (int)discount;
    }

    public OnSale(DateTime fromDate, DateTime to, float discount)
    {
        FromDate = fromDate;
        ToDate = to;
        Discount = (100.0f - discount) / 100.0f;
        ItemId = -1;
        RealDiscount = (int)discount;
    }

    public OnSale(DateTime fromDate, float discount)
    {
        FromDate = fromDate;
        // Constructors without an end date make the sale last exactly one day from fromDate.
        ToDate = fromDate.AddDays(1);
        Discount = (100.0f - discount) / 100.0f;
        ItemId = -1;
        RealDiscount = (int)discount;
    }

    public OnSale(DateTime fromDate, float discount, int itemId)
    {
        FromDate = fromDate;
        ToDate = fromDate.AddDays(1);
        Discount = (100.0f - discount) / 100.0f;
        ItemId = itemId;
        RealDiscount = (int)discount;
    }
}
