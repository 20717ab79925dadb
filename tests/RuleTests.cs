// The rules and branches that the jobs rest on, where one test a job does not reach them.
using UnityEngine;
using Xunit;

public class RuleTests : SceneTest
{
	[Fact]
	public void DayLocksLeaveUnlistedReferencesFree()
	{
		// Reference 21 is locked until day 10, so day 9 still shows the lock.
		Run("prefs nbr_day 9", "Shop last_reference_and_price 21 50 false");
		Assert.Equal(LanguageScript.get_string(0) + " 10", Text("label_day"));
		// Reference 4 has no day lock and shows its price on day 9. Item 5 is likewise free to buy
		// on day 1.
		Run("Shop last_reference_and_price 4 50 false");
		Assert.True(Active("price_and_buy"));
		Run("prefs nbr_day 1", "Shop_item select_item 5 false");
		Assert.True(Active("all_button_0"));
		Assert.False(Active("all_button_1"));
	}

	[Fact]
	public void CountdownFormatAndStopAtZero()
	{
		// Zero parts are left out: 3600 s is "1h 0s" and 61 s is "1min 1s". A one-second timer
		// left three seconds stops at "0s".
		Run("Panel_sleep toggle kitten_0 3600");
		Assert.Equal("1h 0s", Text("labelTime"));
		Run("Panel_sleep toggle kitten_0 61");
		Assert.Equal("1min 1s", Text("labelTime"));
		Run("Panel_sleep toggle kitten_0 1", "wait 3");
		Assert.Equal("0s", Text("labelTime"));
	}

	[Fact]
	public void PromoCodesPayOnceAndUnknownCodesNothing()
	{
		// Codes match in any case and pay once each, so the four checks still total 101000 gold. A
		// used code leaves the label unchanged.
		Run("label_promo text FENREVIO", "Panel_settings Check_promo_code", "Panel_settings Check_promo_code");
		Run("label_promo text garvenex", "Panel_settings Check_promo_code", "label_promo text garvenex", "Panel_settings Check_promo_code");
		Assert.Equal(101000, Settings.gold);
		Assert.Equal("garvenex", Text("label_promo"));
		PlayerPrefs.DeleteAll();
		// After a reset, a shortened code and an empty one pay nothing.
		Run("load", "label_promo text FENREVI", "Panel_settings Check_promo_code", "label_promo text \"\"", "Panel_settings Check_promo_code");
		Assert.Equal(0, Settings.gold);
		Assert.Equal(0, Settings.emerald);
	}

	[Fact]
	public void ZoomIsClamped()
	{
		// The view is held between 10 and 60: 59 + 2 stops at 60 and 11 - 2 stops at 10. A wide
		// pinch cannot go below 10.
		Run("Camera allowZoom true", "Camera fieldOfView 59", "wheel -1");
		Assert.Equal(60f, Get<Camera>("Camera").fieldOfView);
		Run("Camera fieldOfView 11", "wheel 1");
		Assert.Equal(10f, Get<Camera>("Camera").fieldOfView);
		Run("pinch 20 120");
		Assert.Equal(10f, Get<Camera>("Camera").fieldOfView);
	}

	[Fact]
	public void TutorialWakeUpShowsZeroAndChargesNothing()
	{
		Settings.emerald = 7;
		// At tutorial step 11, the wake-up price shows 0. Paying at step 12 leaves the 7 gems
		// untouched.
		Run("prefs tutorial 11", "Panel_sleep toggle kitten_0 100", "Panel_sleep wake_up_kitten");
		Assert.Equal("0", Text("price"));
		Run("prefs tutorial 12", "Panel_price pay");
		Assert.Equal(7, Settings.emerald);
	}

	[Fact]
	public void ShortOfMoneyOpensTheInAppPanels()
	{
		string[][] purchases = {
			new[] { "Shop_kitten buy" },
			new[] { "prefs nbr_day 10", "Shop last_reference_and_price 6 50 false", "Shop buy" },
			new[] { "Shop_item active_wool", "Shop_item select_item 0 false", "Shop_item buy_item" },
			new[] { "Panel_sleep toggle kitten_0 100", "Panel_sleep wake_up_kitten", "wait 1", "Panel_price pay" },
			new[] { "Panel_sleep toggle kitten_0 100", "Panel_sleep launch_running_game", "Panel_sleep launch_running_game", "wait 1", "Panel_price pay" },
			new[] { "Shop last_reference_and_price 16 15 true", "Shop buy" },
			new[] { "Shop_item select_item 9 true", "Shop_item buy_item" },
		};
		// Each entry is the panel expected for the purchase at the same index: gold purchases open
		// the gold panel, gem purchases the other one. Every round starts from cleared prefs, and
		// the commands label any failure.
		string[] panels = { "Panel_inapp", "Panel_inapp_gold", "Panel_inapp_gold", "Panel_inapp", "Panel_inapp", "Panel_inapp", "Panel_inapp" };
		for (int i = 0; i < purchases.Length; i++) {
			PlayerPrefs.DeleteAll();
			Run("load");
			Run(purchases[i]);
			Run("wait 1");
			Assert.True(Open(panels[i]), string.Join("; ", purchases[i]));
			Assert.False(Open("Panel_price"));
			Assert.Equal(0, Settings.gold + Settings.emerald);
		}
	}

	[Fact]
	public void WakeUpWithoutPanelBotShowsNoMoney()
	{
		// A scene loaded with nobot opens the no-money panel instead of the in-app panel when gems
		// run short.
		Run("load nobot", "Panel_sleep toggle kitten_0 100", "Panel_sleep wake_up_kitten", "wait 1", "Panel_price pay", "wait 1");
		Assert.True(Open("Panel_no_money"));
		Assert.False(Open("Panel_inapp"));
		Assert.False(Open("Panel_price"));
	}

	[Fact]
	public void AmazonBuildReportsNoAchievement()
	{
		// With the store flag set, the kitten is still bought, but no achievement is reported.
		PanelInAppScript.amazon = true;
		Social.lastReport = null;
		Settings.emerald = 100;
		Run("Shop_kitten buy");
		Assert.Equal(2, Settings.kitten_count);
		Assert.Null(Social.lastReport);
	}
}
