using System;
using UnityEngine;
using Xunit;

public class ShopTests : Scene
{
	private static GameData Data
	{
		get { return PlayerAccount.GameData; }
	}

	private static Shop Shop
	{
		get { return MonoBehaviorSingletonCreate<Shop>.Instance; }
	}

	[Fact]
	public void ASoftCashItemIsBoughtOnlyWithEnoughSkulliesAndAtItsSalePrice()
	{
		int price = Shop.GetItemPrice(4002);
		Data.PlayerSoftCash = price - 1;
		Assert.False(Shop.CheckMoney(4002));
		Assert.False(Shop.Purchase(4002));
		Assert.False(Data.IsItemPurchased(4002));

		Data.PlayerSoftCash = price;
		Assert.True(Shop.Purchase(4002));
		Assert.Equal(0, Data.PlayerSoftCash);
		Assert.True(Data.IsItemPurchased(4002));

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
		Assert.Equal(0, Data.PlayerSoftCash);

		Shop.SendMessage("ConfirmPurchase", "0|1");
		Assert.Equal(6000, Data.PlayerSoftCash);
	}
}
