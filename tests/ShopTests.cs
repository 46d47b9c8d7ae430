/*
 * Calls ShopController's button methods directly, without frames, and checks which panels are
 * active and the stored cash, health and upgrade flags. Item methods are found by name through
 * reflection, so each InlineData name must match a public method.
 */
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	ShopController Shop()
	{
		Mission();
		return Script<ShopController>("Shop");
	}

	[Theory]
	[InlineData("HealthItem", 200)]
	[InlineData("BulletsItem", 60)]
	[InlineData("SilencerItem", 1000)]
	[InlineData("RubberSoleItem", 2000)]
	[InlineData("ArmourItem", 2000)]
	[InlineData("NightVisionItem", 5000)]
	[InlineData("GPSItem", 10000)]
	public void AnItemAsksToConfirmWhenCashCoversItsPriceElseShowsLowBalance(string item, int price)
	{
		var shop = Shop();
		// One short of the price shows the low-balance notice and Okay returns to the list; with
		// cash equal to the price the confirmation opens, so health at 199 is refused and at 200
		// asks.
		PlayerPrefs.SetInt("TotalCash", price - 1);
		typeof(ShopController).GetMethod(item).Invoke(shop, null);
		Assert.True(On("lowBalanceInfo") && !On("confirmationPanel") && !On("scrollPanel"));
		shop.Okay();
		Assert.True(On("scrollPanel") && !On("lowBalanceInfo"));
		PlayerPrefs.SetInt("TotalCash", price);
		typeof(ShopController).GetMethod(item).Invoke(shop, null);
		Assert.True(On("confirmationPanel") && !On("lowBalanceInfo") && !On("scrollPanel"));
	}

	[Fact]
	public void BuyingHealthTakesThePriceAndRestoresFullHealth()
	{
		var shop = Shop();
		PlayerPrefs.SetInt("TotalCash", 250);
		health.s = 10;
		shop.HealthItem();
		shop.purchaseYes();
		// 250 less 200 leaves 50, and health goes from 10 back to the full 1000.
		Assert.Equal(50, PlayerPrefs.GetInt("TotalCash"));
		Assert.Equal(1000, health.s);
		Assert.True(On("purchaseSuccessful") && !On("confirmationPanel"));
		shop.Okay();
		Assert.True(On("scrollPanel") && !On("purchaseSuccessful"));
	}

	[Theory]
	[InlineData("SilencerItem", 1000, "isSilencedBarrel")]
	[InlineData("RubberSoleItem", 2000, "isRubberSole")]
	[InlineData("ArmourItem", 2000, "isArmourUpgraded")]
	[InlineData("NightVisionItem", 5000, "isNightVision")]
	[InlineData("GPSItem", 10000, "isGPSAllowed")]
	public void BuyingAnUpgradeTakesThePriceAndSetsItsFlag(string item, int price, string flag)
	{
		var shop = Shop();
		PlayerPrefs.SetInt("TotalCash", price);
		typeof(ShopController).GetMethod(item).Invoke(shop, null);
		shop.purchaseYes();
		Assert.Equal(0, PlayerPrefs.GetInt("TotalCash"));
		Assert.Equal("True", PlayerPrefs.GetString(flag));
		// Only the GPS purchase switches GPSScript on.
		Assert.Equal(item == "GPSItem", Script<GPSScript>("soldier3rdPerson").enabled);
	}

	[Fact]
	public void EachBulletsPurchaseAdds24()
	{
		var shop = Shop();
		PlayerPrefs.SetInt("TotalCash", 120);
		PlayerPrefs.SetInt("NoOfBullets", 5);
		shop.BulletsItem();
		shop.purchaseYes();
		shop.BulletsItem();
		shop.purchaseYes();
		// 5 + 24 + 24 gives 53 bullets, and 120 less 60 twice leaves no cash.
		Assert.Equal(53, PlayerPrefs.GetInt("NoOfBullets"));
		Assert.Equal(0, PlayerPrefs.GetInt("TotalCash"));
	}

	[Fact]
	public void NoGoesBackToTheListAndNothingIsCharged()
	{
		var shop = Shop();
		PlayerPrefs.SetInt("TotalCash", 500);
		shop.HealthItem();
		shop.purchaseNo();
		Assert.True(On("scrollPanel") && !On("confirmationPanel"));
		// After No, a purchaseYes charges nothing and shows no success notice.
		shop.purchaseYes();
		Assert.Equal(500, PlayerPrefs.GetInt("TotalCash"));
		Assert.False(On("purchaseSuccessful"));
	}

	[Fact]
	public void AlreadyPurchasedShowsItsNoticeUntilOkay()
	{
		var shop = Shop();
		shop.AlreadyPurchasedThisItem();
		Assert.True(On("alreadyPurchased") && !On("scrollPanel"));
		shop.Okay();
		Assert.True(On("scrollPanel") && !On("alreadyPurchased"));
	}

	[Fact]
	public void ABoughtUpgradeShowsAsPurchasedWhenTheListComesBack()
	{
		var shop = Shop();
		PlayerPrefs.SetInt("TotalCash", 2000);
		shop.ArmourItem();
		shop.purchaseYes();
		shop.Okay();
		// Armour is item 5: once the list is back its Purchased marker replaces it, while item 4
		// is untouched.
		Assert.True(On("Item5Purchased") && !On("Item5"));
		Assert.True(On("Item4") && !On("Item4Purchased"));
	}
}
