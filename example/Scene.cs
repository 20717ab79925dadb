// The example's scene: the objects that the engine would load from the game's scene, with their
// public fields wired as the scene would. It holds no game rule: every result comes from the scripts.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scene
{
	/// <summary>
	/// Seconds per frame. Program's wait turns seconds into frames with it: wait 1 gives
	/// Math.Round(1 / 0.05) = 20, so the loop steps 19 frames and Run's own Step makes the 20th.
	/// </summary>
	public const float Frame = 0.05f;

	static List<TweenScale> panels;

	/// <summary>Builds the world anew (PlayerPrefs kept) and runs its first frame.</summary>
	public static void Load(bool withPanelBot = true)
	{
		// Engine.Clear empties the objects and components but leaves PlayerPrefs alone.
		// GameSettingsScript's Awake in the next Step therefore reads back the saved gold, kittens
		// and items.
		Engine.Clear();
		// When the game loads "level", the whole scene is rebuilt with the default panel bot. Any
		// other level name is only printed by Engine.Step.
		Engine.onLoadLevel = level => { if (level == "level") Load(); };
		panels = new List<TweenScale>();

		GameObject settings = new GameObject("_GameSettings");
		settings.AddComponent<GameSettingsScript>();
		settings.AddComponent<CheckSoundScript>();
		PanelManagerScript manager = new GameObject("UI Root").AddComponent<PanelManagerScript>();
		// Kittens 0 and 1 are built here. Their reference is set right after AddComponent, which
		// is still before Awake, because Awake only runs at the next Engine.Step. Kitten 1 then
		// registers as the second kitten.
		for (int i = 0; i < 2; i++) {
			new GameObject("kitten_" + i).AddComponent<KittenControllerScript>().reference = i;
		}
		GameObject camera = new GameObject("Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<PinchZoomScript>();
		FadingScript fading = new GameObject("Fading").AddComponent<FadingScript>();

		PanelInAppScript inApp = Panel<PanelInAppScript>("Panel_inapp");
		PanelInAppScript inAppGold = Panel<PanelInAppScript>("Panel_inapp_gold");
		TweenScale noMoney = Panel<TweenScale>("Panel_no_money");
		TweenScale facebook = Panel<TweenScale>("Panel_facebook");
		// The command "load nobot" leaves Panel_bot out. Nothing else in the scene refers to it.
		if (withPanelBot) {
			new GameObject("Panel_bot").AddComponent<PanelBotScript>().panelInApp = inApp;
		}

		PanelSettingsScript panelSettings = Panel<PanelSettingsScript>("Panel_settings");
		Fill(panelSettings);
		// Fill has to run first, because it is what creates spriteMuted. The same order holds for
		// leftArrow at 238 and for the Slide calls at 256 and 269.
		panelSettings.spriteMuted.SetActive(false);
		Fill(Panel<PanelTigerScript>("Panel_tiger"));

		PanelSleepScript sleep = Panel<PanelSleepScript>("Panel_sleep");
		PanelShowPriceScript price = Panel<PanelShowPriceScript>("Panel_price");
		// The sleep and price panels refer to each other. Each is wired before its Fill, so Fill,
		// which skips fields that are already set, leaves these links in place.
		sleep.panelShowPrice = price;
		sleep.fadingScript = fading;
		sleep.TweenScalePanelWakeUpFacebook = facebook;
		sleep.notifDream = Many("notif_dream", 2);
		Fill(sleep);
		price.panelSleep = sleep;
		price.tweenScaleNoMoney = noMoney;
		Fill(price);

		PanelShopKittenScript shopKitten = new GameObject("Shop_kitten").AddComponent<PanelShopKittenScript>();
		shopKitten.fadingScript = fading;
		shopKitten.myCamera = camera;
		shopKitten.tweenScaleNoMoney = noMoney;
		shopKitten.panelInapp = inApp;
		Fill(shopKitten);
		shopKitten.leftArrow.SetActive(false);

		KittenCustomizeScript kitten = new GameObject("kitten").AddComponent<KittenCustomizeScript>();
		// The 24 objects line up with the accessory indices that KittenCustomizeScript's refresh
		// shows or hides.
		kitten.stuff = Many("stuff", 24);
		PanelShopScript shop = new GameObject("Shop").AddComponent<PanelShopScript>();
		shop.kitten = kitten.gameObject;
		shop.kitten_tween_pos = new TweenPosition[2];
		for (int i = 0; i < 2; i++) {
			shop.kitten_tween_pos[i] = new GameObject("kitten_pos_" + i).AddComponent<TweenPosition>();
			// Kitten position 0 slides from 0 to -500 and position 1 from 500 to 0. Each move is
			// one 500-unit step to the left.
			shop.kitten_tween_pos[i].from = new Vector3(500f * i, 0f, 0f);
			shop.kitten_tween_pos[i].to = new Vector3(500f * i - 500f, 0f, 0f);
		}
		shop.sprite_side = new UISprite[] { new GameObject("sprite_side_0").AddComponent<UISprite>(), new GameObject("sprite_side_1").AddComponent<UISprite>() };
		shop.panelNoMoneyScale = noMoney;
		shop.fadingScript = fading;
		shop.panelInApp = inApp;
		shop.panelInAppGold = inAppGold;
		Fill(shop);
		Slide(shop.tweenPositionItemPurchasedPanel);

		PanelShopItemScript shopItem = new GameObject("Shop_item").AddComponent<PanelShopItemScript>();
		// There are 24 items, one for each entry of priceItems.
		shopItem.reference_go = Many("item", 24);
		// Gold prices by power, 100, 300, 500; the gem items 9, 13, 16 and 23 cost 20 gems.
		shopItem.priceItems = new int[] { 100, 300, 500, 100, 300, 500, 100, 300, 500, 20, 100, 300, 500, 20, 100, 300, 20, 100, 300, 500, 100, 300, 500, 20 };
		shopItem.panel_items = Many("panel_items", 4);
		shopItem.all_button = Many("all_button", 2);
		shopItem.tweenScaleNoMoney = noMoney;
		shopItem.fadingScript = fading;
		shopItem.panelInapp = inApp;
		shopItem.panelInappGold = inAppGold;
		Fill(shopItem);
		Slide(shopItem.tweenPositionItemPurchasedPanel);

		manager.panels = panels.ToArray();
		// This first Step runs every Awake and then every Start. Each tween's Start samples its
		// from value, which is zero, so every panel begins closed at scale 0.
		Engine.Step(Frame);
	}

	// A panel: the script T on an object with its TweenScale, closed at scale 0, open at 1.
	static T Panel<T>(string name) where T : Component
	{
		GameObject go = new GameObject(name);
		T script = go.GetComponent<T>() ?? go.AddComponent<T>();
		TweenScale tween = go.GetComponent<TweenScale>() ?? go.AddComponent<TweenScale>();
		tween.to = Vector3.one;
		tween.duration = 0.25f;
		panels.Add(tween);
		// GetField sees only public fields. A script whose tweenScale is private, such as
		// PanelInAppScript, gets nothing here and looks up its own in Awake.
		FieldInfo field = typeof(T).GetField("tweenScale");
		if (field != null) {
			field.SetValue(script, tween);
		}
		return script;
	}

	// The purchased panel slides 100 up into view.
	static void Slide(TweenPosition tween)
	{
		tween.to = new Vector3(0f, 100f, 0f);
		tween.duration = 0.25f;
	}

	static GameObject[] Many(string name, int count)
	{
		GameObject[] objects = new GameObject[count];
		for (int i = 0; i < count; i++) {
			objects[i] = new GameObject(name + "_" + i);
		}
		return objects;
	}

	// Fills each UI field of the script left unset with a fresh object named after the field, or
	// after its owner and the field where that name is taken.
	static void Fill(MonoBehaviour script)
	{
		foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
			Type type = field.FieldType;
			// Only fields that are still null and whose type is GameObject, AudioClip,
			// AnimationCurve, UILabel, UISprite or a UITweener are filled. Links to other scripts
			// stay as wired above.
			if (field.GetValue(script) != null || !(type == typeof(GameObject) || type == typeof(AudioClip) || type == typeof(AnimationCurve) || type == typeof(UILabel) || type == typeof(UISprite) || typeof(UITweener).IsAssignableFrom(type))) {
				continue;
			}
			string name = field.Name;
			// If another object already has the field's name, the new object is named after the
			// owner as well. For example, a field named X on Panel_sleep would become
			// "Panel_sleep.X".
			foreach (GameObject go in Engine.Objects()) {
				if (go.name == name) {
					name = script.gameObject.name + "." + field.Name;
				}
			}
			if (type == typeof(AudioClip)) {
				field.SetValue(script, new AudioClip { name = name });
			} else if (type == typeof(AnimationCurve)) {
				field.SetValue(script, new AnimationCurve());
			} else if (type == typeof(GameObject)) {
				field.SetValue(script, new GameObject(name));
			} else {
				// A UILabel, UISprite or tween field gets a fresh object that carries only a
				// Transform and that component.
				field.SetValue(script, new GameObject(name).AddComponent(type));
			}
		}
	}
}
