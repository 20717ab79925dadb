// One test for each job of the game, run through the example's scene and commands.
using System.Linq;
using Facebook.Unity;
using Prime31;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
	/// <summary>
	/// Every test builds a new instance, so this constructor runs before each one: it clears saved
	/// prefs, resets the static login, zoom and store flags that would otherwise leak between
	/// tests, and then loads the scene. Those statics and prefs are shared, which is why tests run
	/// one at a time.
	/// </summary>
	protected SceneTest()
	{
		PlayerPrefs.DeleteAll();
		FB.IsLoggedIn = false;
		PinchZoomScript.allowZoom = false;
		PanelInAppScript.amazon = false;
		Scene.Load();
	}

	/// <summary>
	/// Each line is one scene or harness command, run in the order given, so a "wait" only advances
	/// the tweens and timers started by the commands before it.
	/// </summary>
	protected static void Run(params string[] lines)
	{
		foreach (string line in lines) {
			Program.Run(line);
		}
	}

	protected static GameObject Object(string name)
	{
		// Finds the first object with this name. First throws if none matches, so a renamed object
		// fails the test at this lookup.
		return Engine.Objects().First(o => o.name == name);
	}

	protected static T Get<T>(string name) where T : Component
	{
		return Object(name).GetComponent<T>();
	}

	protected static bool Active(string name)
	{
		return Object(name).activeSelf;
	}

	protected static bool Open(string name)
	{
		// Closed panels are scaled to zero on x, so any positive x scale counts as open. Read
		// after a "wait", this reflects the finished tween.
		return Object(name).transform.localScale.x > 0f;
	}

	protected static string Text(string name)
	{
		return Get<UILabel>(name).text;
	}

	protected static string Sprite(string name)
	{
		return Get<UISprite>(name).spriteName;
	}

	/// <summary>
	/// Looked up again on every read, so after a "load" it points at the settings object of the
	/// newly loaded scene.
	/// </summary>
	protected static GameSettingsScript Settings { get { return Get<GameSettingsScript>("_GameSettings"); } }
}

public class JobTests : SceneTest
{
	[Fact]
	public void SettingsPanelClosesOthersThenItself()
	{
		// The one-second waits let the open and close tweens finish. Opening settings while the
		// tiger panel is open must close the tiger panel.
		Run("Panel_tiger Toggle", "wait 1", "Panel_settings Toggle", "wait 1");
		Assert.True(Open("Panel_settings"));
		Assert.False(Open("Panel_tiger"));
		Run("Panel_settings Toggle", "wait 1");
		Assert.False(Open("Panel_settings"));
	}

	[Fact]
	public void SoundTurnsOffAndOnAndStartsMuted()
	{
		// Sound starts on, so the first ChangeSound mutes: the pref becomes 0, the muted sprite
		// shows and the volume drops to 0. The second press restores all three.
		Run("Panel_settings ChangeSound");
		Assert.Equal(0, PlayerPrefs.GetInt("sound_state"));
		Assert.True(Active("spriteMuted"));
		Assert.Equal(0f, AudioListener.volume);
		Run("Panel_settings ChangeSound");
		Assert.Equal(1, PlayerPrefs.GetInt("sound_state"));
		Assert.False(Active("spriteMuted"));
		Assert.Equal(1f, AudioListener.volume);
		// Saving sound_state as 0 and reloading checks that startup reads the pref and comes up
		// muted.
		Run("prefs sound_state 0", "load");
		Assert.True(Active("spriteMuted"));
		Assert.Equal(0f, AudioListener.volume);
	}

	[Fact]
	public void RateOpensTheMarket()
	{
		// Rate only hands the market address to the platform, so the test reads the last opened
		// URL.
		Run("Panel_settings Rate");
		Assert.Equal("market://details?id=com.zenvatragames.dailykitten", Application.lastURL);
	}

	[Fact]
	public void PromoCodesPay()
	{
		// The first code pays 1000 gold and 100 gems. The second adds 100000 of each, giving
		// 101000 and 100100. The label is emptied after a code is accepted.
		Run("label_promo text Fenrevio", "Panel_settings Check_promo_code");
		Assert.Equal(1000, Settings.gold);
		Assert.Equal(100, Settings.emerald);
		Run("label_promo text GarveNex", "Panel_settings Check_promo_code");
		Assert.Equal(101000, Settings.gold);
		Assert.Equal(100100, Settings.emerald);
		Assert.Equal("", Text("label_promo"));
	}

	[Fact]
	public void ShareSendsTheStoreLink()
	{
		Run("Panel_settings ShareDailyKitten");
		// The shared text is string 21, ": ", string 2, and then the store page link.
		Assert.Equal(LanguageScript.get_string(21) + ": " + LanguageScript.get_string(2) + " https://play.google.com/store/apps/details?id=com.zenvatragames.dailykitten", EtceteraAndroid.lastShare);
	}

	[Fact]
	public void TigerPanelToggles()
	{
		Run("Panel_tiger Toggle", "wait 1");
		Assert.True(Open("Panel_tiger"));
		Run("Panel_tiger Toggle", "wait 1");
		Assert.False(Open("Panel_tiger"));
	}

	[Fact]
	public void CameraZoomsOnlyWhenAllowed()
	{
		// With zoom not allowed, neither the pinch nor the wheel changes the field of view from
		// 40.
		Run("Camera fieldOfView 40", "pinch 100 80", "wheel -1");
		Assert.Equal(40f, Get<Camera>("Camera").fieldOfView);
		Run("Camera allowZoom true", "pinch 100 80");
		// Once allowed, fingers moving from 100 to 80 apart widen the view by 10, from 40 to 50,
		// and mark the camera as interacted with. Each wheel notch moves it by 2: -1 gives 52 and
		// 1 brings it back to 50.
		Assert.Equal(50f, Get<Camera>("Camera").fieldOfView);
		Assert.True(PinchZoomScript.interact);
		Run("wheel -1");
		Assert.Equal(52f, Get<Camera>("Camera").fieldOfView);
		Run("wheel 1");
		Assert.Equal(50f, Get<Camera>("Camera").fieldOfView);
	}

	[Fact]
	public void SleepCountsDown()
	{
		// 3725 s is 3600 + 120 + 5, shown as "1h 2min 5s". After one second it reads 4s. The
		// dream_run pref lights only the first dream badge.
		Run("prefs dream_run 1", "Panel_sleep toggle kitten_0 3725");
		Assert.Equal("1h 2min 5s", Text("labelTime"));
		Run("wait 1");
		Assert.True(Open("Panel_sleep"));
		Assert.Equal("1h 2min 4s", Text("labelTime"));
		Assert.True(Active("notif_dream_0"));
		Assert.False(Active("notif_dream_1"));
	}

	[Fact]
	public void PaidWakeUpTakesThePrice()
	{
		// The wake-up costs 7 gems, so 10 leaves 3. Closing the price panel reopens the sleep
		// panel, and paying clears sleep0.
		Settings.emerald = 10;
		Run("prefs sleep0 1", "Panel_sleep toggle kitten_0 100", "wait 1", "Panel_sleep wake_up_kitten", "wait 1");
		Assert.True(Open("Panel_price"));
		Assert.False(Open("Panel_sleep"));
		Assert.Equal(LanguageScript.get_string(31), Text("text"));
		Assert.Equal("7", Text("price"));
		Assert.True(Active("facebookButton"));
		Run("Panel_price close", "wait 1");
		Assert.True(Open("Panel_sleep"));
		Run("Panel_sleep wake_up_kitten", "wait 1", "Panel_price pay");
		Assert.Equal(0, PlayerPrefs.GetInt("sleep0"));
		Assert.Equal(3, Settings.emerald);
	}

	[Fact]
	public void FacebookWakeUp()
	{
		// While logged out, the panel shows string 66, and closing it returns to the price panel.
		// Once logged in, it shows string 67. Sending the invite wakes the kitten without any gems
		// and closes the panel.
		Run("prefs sleep0 1", "Panel_sleep toggle kitten_0 100", "Panel_sleep wake_up_kitten", "wait 1", "Panel_sleep ShowPanelFacebookWakeUp", "wait 1");
		Assert.Equal(LanguageScript.get_string(66), Text("labelFacebook"));
		Assert.True(Open("Panel_facebook"));
		Assert.False(Open("Panel_price"));
		Run("Panel_sleep Close_panel_facebook", "wait 1");
		Assert.False(Open("Panel_facebook"));
		Assert.True(Open("Panel_price"));
		FB.IsLoggedIn = true;
		Run("Panel_sleep ShowPanelFacebookWakeUp", "wait 1");
		Assert.Equal(LanguageScript.get_string(67), Text("labelFacebook"));
		Run("Panel_sleep FacebookInvitWakeUp", "wait 1");
		Assert.Equal(0, PlayerPrefs.GetInt("sleep0"));
		Assert.False(Open("Panel_facebook"));
	}

	[Fact]
	public void PotionWakesTheKitten()
	{
		// The potion wakes the second kitten by clearing sleep1.
		Run("prefs sleep1 1", "Panel_sleep toggle kitten_1 100", "Panel_sleep pay_wake_up_potion");
		Assert.Equal(0, PlayerPrefs.GetInt("sleep1"));
	}

	[Fact]
	public void DreamGamesPlayThenReplayForGems()
	{
		// With dream_jump set, the snow game launches for free. It marks game 3 as played, counts
		// the play, clears the pref and its badge, and loads the level.
		Run("prefs dream_jump 1", "Panel_sleep toggle kitten_0 100", "Panel_sleep launch_jump_snow");
		Assert.True(Settings.game[3]);
		Assert.Equal(1, PlayerPrefs.GetInt("hf_play_dream"));
		Assert.Equal(0, PlayerPrefs.GetInt("dream_jump"));
		Assert.False(Active("notif_dream_1"));
		Assert.Equal("jump_snow", Application.loadedLevelName);
		Run("Panel_sleep launch_running_game");
		Assert.True(Settings.game[0]);
		Assert.Equal(1, PlayerPrefs.GetInt("task_play_dreams"));
		Assert.Equal("run", Application.loadedLevelName);
		// Clearing the level name lets the next assertions see whether a new load happens. Once
		// the run game has been played, launching it again opens the price panel at 2 gems, with
		// no Facebook option, so 3 gems leave 1.
		Application.loadedLevelName = null;
		Settings.emerald = 3;
		Run("Panel_sleep launch_running_game", "wait 1");
		Assert.True(Open("Panel_price"));
		Assert.False(Open("Panel_sleep"));
		Assert.Equal(LanguageScript.get_string(32), Text("text"));
		Assert.Equal("2", Text("price"));
		Assert.False(Active("facebookButton"));
		// After payment, a fade starts. The level loads only after the second half-second, and the
		// final two-second wait shows it loads just once.
		Run("Panel_price pay", "wait 0.5");
		Assert.Equal(1, Settings.emerald);
		Assert.True(Get<FadingScript>("Fading").alpha > 0f);
		Assert.Null(Application.loadedLevelName);
		Run("wait 0.5");
		Assert.Equal("run", Application.loadedLevelName);
		Application.loadedLevelName = null;
		Run("wait 2");
		Assert.Null(Application.loadedLevelName);
	}

	[Fact]
	public void KittenCarouselTurnsAndHidesArrowsAtTheEnds()
	{
		// Each step turns the carousel by 27°. Six steps reach 162° at the right end, where the
		// right arrow hides. Going back six steps reaches the left end, where the left arrow
		// hides.
		Run("Shop_kitten Go_right", "wait 1");
		Assert.True(Active("leftArrow"));
		Assert.Equal(27f, Get<Transform>("tweenRotation").rotation.eulerAngles.y);
		Run("Shop_kitten Go_right", "Shop_kitten Go_right", "Shop_kitten Go_right", "Shop_kitten Go_right", "Shop_kitten Go_right", "wait 1");
		Assert.False(Active("rightArrow"));
		Assert.Equal(162f, Get<Transform>("tweenRotation").rotation.eulerAngles.y);
		Run("Shop_kitten Go_left");
		Assert.True(Active("rightArrow"));
		Run("Shop_kitten Go_left", "Shop_kitten Go_left", "Shop_kitten Go_left", "Shop_kitten Go_left", "Shop_kitten Go_left");
		Assert.False(Active("leftArrow"));
	}

	[Fact]
	public void BuyingASecondKitten()
	{
		// The second kitten costs 100 gems, so 150 leaves 50. The buy records kitten 6 in slot 1,
		// reports the achievement at 100 and plays the buy sound.
		Settings.emerald = 150;
		Run("Shop_kitten buy");
		Assert.Equal(50, Settings.emerald);
		Assert.Equal(2, Settings.kitten_count);
		Assert.Equal(6, Settings.my_kittens[1]);
		Assert.Equal(1, PlayerPrefs.GetInt("hf_new_cat"));
		Assert.Equal("second_kitten 100", Social.lastReport);
		Assert.Equal("sound_buy", AudioSource.lastClip.name);
		Assert.False(Active("ui_buy"));
		// After a reload, the buy button stays hidden because the kitten count is read back from
		// prefs.
		Run("load");
		Assert.False(Active("ui_buy"));
	}

	[Fact]
	public void EscapeGoesBackHomeOnce()
	{
		GameObject shop = Object("Shop");
		// Escape starts a fade first. Only after the full second does the home level load and
		// replace the Shop object.
		Run("key Escape", "wait 0.5");
		Assert.True(Get<FadingScript>("Fading").alpha > 0f);
		Assert.Same(shop, Object("Shop"));
		Run("wait 0.5");
		Assert.Equal("level", Application.loadedLevelName);
		Assert.NotSame(shop, Object("Shop"));
		int loads = 0;
		Engine.onLoadLevel = level => loads++;
		// A second go_home during the fade must not queue another load, so the hook counts exactly
		// one.
		Run("Shop_item go_home", "wait 0.5", "Shop_item go_home", "wait 2");
		Assert.Equal(1, loads);
	}

	[Fact]
	public void AccessoryPickShowsLockPriceOrDressesTheKitten()
	{
		// Reference 1 is locked until day 5, so the day button shows the day number instead of a
		// buy button.
		Run("Shop last_reference_and_price 1 50 false");
		Assert.True(Active("button_day"));
		Assert.False(Active("button_buy"));
		Assert.Equal(LanguageScript.get_string(0) + " 5", Text("label_day"));
		// From day 5, the price shows with the gem sprite, because the last argument is true.
		Run("prefs nbr_day 5", "Shop last_reference_and_price 1 50 true");
		Assert.True(Active("button_buy"));
		Assert.True(Active("price_and_buy"));
		Assert.Equal("50", Text("price_label"));
		Assert.Equal("gemmes", Sprite("sprite_money"));
		// An owned piece shows no price, puts it on the kitten and falls back to the gold sprite.
		// Reference -1 takes the piece off.
		Run("prefs all_stuff_7 1", "load", "Shop last_reference_and_price 7 50 false");
		Assert.False(Active("price_and_buy"));
		Assert.Equal("gold_piece", Sprite("sprite_money"));
		Assert.True(Active("stuff_7"));
		Run("Shop last_reference_and_price -1 0 false");
		Assert.False(Active("stuff_7"));
	}

	[Fact]
	public void AccessoryBuyChargesAndDresses()
	{
		Settings.gold = 80;
		// Reference 6 costs 50 gold, so 80 leaves 30. The purchase is saved, worn, counted for the
		// hat task, and the purchased panel slides up to 100.
		Run("prefs nbr_day 10", "Shop last_reference_and_price 6 50 false", "Shop buy", "wait 0.5");
		Assert.Equal(30, Settings.gold);
		Assert.Equal(1, PlayerPrefs.GetInt("all_stuff_6"));
		Assert.True(Active("stuff_6"));
		Assert.False(Active("price_and_buy"));
		Assert.Equal(1, PlayerPrefs.GetInt("task_buy_hat"));
		Assert.Equal(100f, Get<Transform>("tweenPositionItemPurchasedPanel").localPosition.y);
		// After 1.5 s more, the purchased panel has slid back down to 0.
		Run("wait 1.5");
		Assert.Equal(0f, Get<Transform>("tweenPositionItemPurchasedPanel").localPosition.y);
	}

	[Fact]
	public void AccessoryShopSwitchesKittens()
	{
		Assert.False(Active("multiple_cat"));
		// Two kittens show the selector. The sleeping second kitten shows the sleep icon instead
		// of its head.
		Run("prefs kitten_count 2", "prefs my_kitten_1 6", "prefs sleep1 1", "prefs stuff_0_1 8", "load");
		Assert.True(Active("multiple_cat"));
		Assert.Equal("head_kitten_0", Sprite("sprite_side_0"));
		Assert.Equal("icon_sleep", Sprite("sprite_side_1"));
		// Selecting the second kitten slides the first one out to x = -500 and hides the kitten
		// and the buy controls. Selecting the first brings them back, wearing stuff_8 as saved
		// through stuff_0_1.
		Run("Shop select_second_kitten", "wait 1");
		Assert.Equal(-500f, Get<Transform>("kitten_pos_0").localPosition.x);
		Assert.False(Active("kitten"));
		Assert.False(Active("parent_buy"));
		Run("Shop select_first_kitten", "wait 1");
		Assert.Equal(0f, Get<Transform>("kitten_pos_0").localPosition.x);
		Assert.True(Active("kitten"));
		Assert.True(Active("parent_buy"));
		Assert.True(Active("stuff_8"));
	}

	[Fact]
	public void AccessoryTabsShowOneGroup()
	{
		Run("Shop aff_glass");
		// Each tab shows only its own group. The glass tab leaves the other three hidden.
		Assert.Equal(new[] { false, false, true, false }, new[] { "necklace", "hat", "glass", "ears" }.Select(Active));
	}

	[Fact]
	public void ItemTabAndPick()
	{
		// The eat tab shows only item panel 2. Item 8 is locked until day 7, so the day button and
		// label show.
		Run("Shop_item active_eat", "Shop_item select_item 8 false");
		Assert.Equal(new[] { false, false, true, false }, Enumerable.Range(0, 4).Select(i => Active("panel_items_" + i)));
		Assert.True(Active("all_button_1"));
		Assert.Equal(LanguageScript.get_string(0) + " 7", Text("Shop_item.label_day"));
		// From day 7, the item shows its stats, a gold bonus of 650 and a price of 500 in gold.
		Run("prefs nbr_day 7", "Shop_item select_item 8 false");
		Assert.True(Active("all_button_0"));
		Assert.True(Active("item_8"));
		Assert.Equal("+++", Text("labelStat"));
		Assert.Equal("+650", Text("labelBonusGold"));
		Assert.Equal("500", Text("labelPrice"));
		Assert.Equal("icon_hunger", Sprite("spriteStat"));
		Assert.Equal("gold_piece", Sprite("sprite_gold"));
	}

	[Fact]
	public void ItemBuyActivatesTheItem()
	{
		Settings.emerald = 25;
		// Item 23 costs 20 gems, so 25 leaves 5. It becomes the active poop item, the purchased
		// panel rises, and both buy and stats buttons hide.
		Run("Shop_item active_poop", "Shop_item select_item 23 true", "Shop_item buy_item", "wait 0.5");
		Assert.Equal(5, Settings.emerald);
		Assert.Equal(23, Settings.item_active[(int)GameSettingsScript.items.poop]);
		Assert.Equal(100f, Get<Transform>("Shop_item.tweenPositionItemPurchasedPanel").localPosition.y);
		Assert.False(Active("parentBuyButton"));
		Assert.False(Active("parentStatsButton"));
	}
}
