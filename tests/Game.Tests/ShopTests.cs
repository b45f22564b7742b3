using System;
using UnityEngine;
using Xunit;

public class ShopTests : Scene
{
	private readonly FF_GameData data = new FF_GameData();

	private static Shop Shop
	{
		get { return MonoBehaviorSingletonCreate<Shop>.Instance; }
	}

	[Fact]
	public void ASoftCashItemIsBoughtOnlyWithEnoughSkulliesAndAtItsSalePrice()
	{
		int price = Shop.GetItemPrice(4002);
		data.PlayerSoftCash = price - 1;
		Assert.False(Shop.CheckMoney(4002));
		Assert.False(Shop.Purchase(4002));
		Assert.False(data.IsItemPurchased(4002));

		data.PlayerSoftCash = price;
		Assert.True(Shop.Purchase(4002));
		Assert.Equal(0, data.PlayerSoftCash);
		Assert.True(data.IsItemPurchased(4002));

		long end = DateTimeOffset.UtcNow.AddHours(1).ToUnixTimeSeconds();
		MonoBehaviorSingletonCreate<SalesManager>.Instance.SetDailyOffer(new DailyOfferInfo("{\"itemId\":4003,\"discount\":30,\"endTime\":" + end + "}"));
		Assert.Equal((int)(Shop.GetItem(4003).GetPrice() * 0.7f), Shop.GetItemPrice(4003));
		Assert.Equal(price, Shop.GetItemPrice(4002));
	}

	[Fact]
	public void APaidPackStaysUnpaidUntilTheBillingCallbackConfirmsIt()
	{
		Shop.Purchase(9101);
		Host.Run(5);
		Assert.Equal(0, data.PlayerSoftCash);

		Shop.SendMessage("ConfirmPurchase", "0|1");
		Assert.Equal(6000, data.PlayerSoftCash);
	}
}
