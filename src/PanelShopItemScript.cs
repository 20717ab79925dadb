/*
 * Shows and sells shop items for one category, paid in gold or emeralds held by the shared
 * GameSettingsScript. A category method such as active_wool must run first to set curr_item and
 * show that category's panel. select_item then stores the reference index and the currency, locks
 * or unlocks the buy button by day count, and fills the labels. The reference index selects
 * entries in reference_go and priceItems. buy_item later reads the stored index, category and
 * currency to charge the player, activate the item, slide in the purchased panel and send an
 * analytics event. Escape or go_home fades out and reloads the "level" scene.
 */
using System.Collections;
using UnityEngine;



public class PanelShopItemScript : MonoBehaviour
{
	public GameObject[] reference_go;
	public int[] priceItems;
	public GameObject[] panel_items;
	public UISprite spriteStat;
	public UILabel labelStat;
	public UILabel labelPrice;
	public UILabel labelBonusGold;
	public GameObject parentBuyButton;
	public GameObject parentStatsButton;
	public UISprite sprite_gold;
	public TweenScale tweenScaleNoMoney;
	public TweenPosition tweenPositionItemPurchasedPanel;
	public AudioClip caisse_sound;
	public FadingScript fadingScript;
	public GameObject[] all_button;
	public UILabel label_day;
	public PanelInAppScript panelInapp;
	public PanelInAppScript panelInappGold;

	private GameSettingsScript.items curr_item;
	private int last_reference;
	private GameSettingsScript settings;
	/// <summary>
	/// True when the selected item is paid in emeralds. It is set by select_item and read by
	/// buy_item.
	/// </summary>
	private bool emerald;
	/// <summary>
	/// Set once the return coroutine starts, so a second go_home call cannot start another fade and
	/// load.
	/// </summary>
	private bool loadGame;
	
	void Awake()
	{
		settings = GameObject.Find ("_GameSettings").GetComponent<GameSettingsScript> ();
	}
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// GetKey is true on every frame the key is held, so this runs repeatedly; the loadGame
		// check in go_home keeps it to one scene load.
		if (Input.GetKey (KeyCode.Escape)) {
			go_home ();		
		}
	}
	
	public void select_item (int reference, bool em)
	{
		emerald = em;
		if (!parentBuyButton.activeInHierarchy) 
		{
			NGUITools.SetActive(parentBuyButton, true);
		}
		Debug.Log (reference);
		// Updates the buy and locked buttons for this reference before the item's display is
		// filled in.
		check_item (reference);
		
		if (!parentStatsButton.activeInHierarchy) {
			parentStatsButton.SetActive (true);
		}
		last_reference = reference;
		desactive_all_items ();
		reference_go [reference].SetActive (true);
		// get_power_item_ref gives the item's level. Levels 1 to 3 become "+" marks and a gold
		// bonus text, and any other value shows "error" in both labels.
		labelStat.text = int_to_plus (settings.get_power_item_ref (reference));
		labelBonusGold.text = int_to_gold (settings.get_power_item_ref (reference));
		labelPrice.text = priceItems [reference] + string.Empty;
		// The stat icon follows curr_item, which the category method set, not the reference
		// number.
		if (curr_item == GameSettingsScript.items.wool) {
			spriteStat.spriteName = "icon_mood";
		} else if (curr_item == GameSettingsScript.items.laser) {
			spriteStat.spriteName = "icon_mood";
		} else if (curr_item == GameSettingsScript.items.food) {
			spriteStat.spriteName = "icon_hunger";
		} else if (curr_item == GameSettingsScript.items.poop)
		{
			spriteStat.spriteName = "icon_poop_panel";
		}

		if (emerald) {
			sprite_gold.spriteName = "gemmes";
		} else {
			sprite_gold.spriteName = "gold_piece";
		}
	}


	void check_item(int reference)
	{
		// nbr_day defaults to 1 when nothing is saved. Each listed reference needs a minimum day.
		// Below it, the label shows localized string 0 followed by that day and b stays true. For
		// example, reference 2 on day 4 gives 4 < 6, so the label ends in "6" and the item counts
		// as locked. References not listed are never locked.
		int nbr_day = PlayerPrefs.GetInt ("nbr_day", 1);
		bool b = true;
		
		if (reference == 1) {
			if (nbr_day < 3) {
				label_day.text = LanguageScript.get_string (0) + " "+ 3;
			}
			else{b = false;}
		} 
		else if (reference == 2) {
			if (nbr_day < 6) {
				label_day.text = LanguageScript.get_string (0) + " "+ 6;
			}
			else {b = false;}
		}
		else if (reference == 3) {
			if (nbr_day < 2) {
				label_day.text = LanguageScript.get_string (0) + " "+ 2;
			}
			else {b = false;}
		}
		else if (reference == 4)
		{
			if (nbr_day < 4) {
				label_day.text = LanguageScript.get_string (0) + " "+ 4;
			}
			else {b = false;}
		}
		else if (reference == 14)
		{
			if (nbr_day < 8) {
				label_day.text = LanguageScript.get_string (0) + " "+ 8;
			}
			else {b = false;}
		}
		else if (reference == 7)
		{
			if (nbr_day < 3) {
				label_day.text = LanguageScript.get_string (0) + " "+ 3;
			}
			else {b = false;}
		}
		else if (reference == 8)
		{
			if (nbr_day < 7) {
				label_day.text = LanguageScript.get_string (0) + " "+ 7;
			}
			else {b = false;}
		}
		else if (reference == 21)
		{
			if (nbr_day < 5) {
				label_day.text = LanguageScript.get_string (0) + " "+ 5;
			}
			else {b = false;}
		}
		else if (reference == 22)
		{
			if (nbr_day < 9) {
				label_day.text = LanguageScript.get_string (0) + " "+ 9;
			}
			else {b = false;}
		}
		else {
			b = false;
		}
		
		// Exactly one of the two buttons ends up active: index 1 when the item is locked, index 0
		// otherwise.
		if (b) {
			all_button[0].SetActive(false);
			all_button[1].SetActive(true);
		}else {		
			all_button[0].SetActive(true);
			all_button[1].SetActive(false);
		}
	}
	public void buy_item ()
	{
		// The gold and emerald blocks run one after the other but only one can act. With emerald
		// false, only the first can charge or open the gold in-app panel, and the second block's
		// else does nothing; the reverse holds when emerald is true.
		if (!emerald && settings.gold >= priceItems [last_reference]) {
			AudioSource.PlayClipAtPoint (caisse_sound, Vector3.zero);
			toggle_purchased ();
			settings.gold -= priceItems [last_reference];
			// Uses the category and reference stored by earlier calls, so a category method and
			// then select_item must have run before buying.
			settings.set_item_active (curr_item, last_reference);
			NGUITools.SetActive (parentBuyButton, false);
			parentStatsButton.SetActive (false);
			Send_analytics (last_reference);
		} else {
			if(!emerald)
			{panelInappGold.Toggle ();}
		}
		
		// Same steps as the gold branch, drawing on the emerald balance. A shortfall opens
		// panelInapp instead of panelInappGold.
		if (emerald && settings.emerald >= priceItems [last_reference]) {
			AudioSource.PlayClipAtPoint (caisse_sound, Vector3.zero);
			toggle_purchased ();
			settings.emerald -= priceItems [last_reference];
			settings.set_item_active (curr_item, last_reference);
			NGUITools.SetActive (parentBuyButton, false);
			parentStatsButton.SetActive (false);
			Send_analytics (last_reference);
		} else {
			if(emerald)
			{panelInapp.Toggle ();}
		}
		
	}
	
	void Send_analytics(int reference)
	{
		// Each reference index has its own event label and value. Indices without a branch, such
		// as 10 to 12, send no event.
		if (reference == 0) {
			GoogleAnalytics.Client.SendEventHit ("Achat", "stuff", "wool 1 star", 1);
		}else if (reference == 1)
		{
			GoogleAnalytics.Client.SendEventHit ("Achat", "stuff", "wool 2 stars", 1);
		}
		else if (reference == 2)
		{
			GoogleAnalytics.Client.SendEventHit ("Achat", "stuff", "wool 3 stars", 1);
		}
		else if (reference == 3)
		{
			GoogleAnalytics.Client.SendEventHit ("Achat", "stuff", "laser 1 stars", 1);
		}
		else if (reference == 4)
		{
			GoogleAnalytics.Client.SendEventHit ("Achat", "stuff", "laser 2 stars", 1);
		}
		else if (reference == 5)
		{
			GoogleAnalytics.Client.SendEventHit ("Achat", "stuff", "laser 3 stars", 1);
		}
		else if (reference == 6)
		{
			GoogleAnalytics.Client.SendEventHit ("Achat", "stuff", "food 1 star", 1);
		}
		else if (reference == 7)
		{
			GoogleAnalytics.Client.SendEventHit ("Achat", "stuff", "food 2 stars", 1);
		}
		else if (reference == 8)
		{
			GoogleAnalytics.Client.SendEventHit ("Achat", "stuff", "food 3 stars", 1);
		}
		else if (reference == 9)
		{
			GoogleAnalytics.Client.SendEventHit ("Emerald", "Game", "food", 20);
		}
		else if (reference == 13)
		{
			GoogleAnalytics.Client.SendEventHit ("Emerald", "Game", "wool", 20);
		}
		else if (reference == 16)
		{
			GoogleAnalytics.Client.SendEventHit ("Emerald", "Game", "laser", 20);
		}
		else if (reference == 20)
		{
			GoogleAnalytics.Client.SendEventHit ("Achat", "stuff", "poop 1 star", 1);
		}
		else if (reference == 21)
			{
				GoogleAnalytics.Client.SendEventHit ("Achat", "stuff", "poop 2 stars", 1);
			}
		else if (reference == 22)
			{
				GoogleAnalytics.Client.SendEventHit ("Achat", "stuff", "poop 3 stars", 1);
			}
		else if (reference == 23)
			{
				GoogleAnalytics.Client.SendEventHit ("Emerald", "Game", "litier", 20);
			}
	}
	
	void toggle_purchased ()
	{
		tweenPositionItemPurchasedPanel.PlayForward ();
		// Stopping the coroutine by name before restarting it resets the 1.5 s timer. After quick
		// repeated purchases, the panel slides back 1.5 s after the last one.
		StopCoroutine ("toggle_back_item_purchased");
		StartCoroutine ("toggle_back_item_purchased");
	}
	
	IEnumerator toggle_back_item_purchased ()
	{
		yield return new WaitForSeconds (1.5f);
		tweenPositionItemPurchasedPanel.PlayReverse ();
	}
	
	string int_to_gold (int power)
	{
		// Maps item level to a bonus text: 1 → "+150", 2 → "+400", 3 → "+650".
		if (power == 1) {
			return "+150";
		} else if (power == 2) {
			return "+400";
		} else if (power == 3) {
			return "+650";
		} else {
			return "error";
		}
		
		
	}
	
	string int_to_plus (int power)
	{
		if (power == 1) {
			return "+";
		} else if (power == 2) {
			return "++";
		} else if (power == 3) {
			return "+++";
		} else {
			return "error";
		}
		
	}
	
	public void active_wool ()
	{
		desactive_all_panel_items ();
		panel_items [0].SetActive (true);
		curr_item = GameSettingsScript.items.wool;
		
	}
	
	public void active_laser ()
	{
		desactive_all_panel_items ();
		panel_items [1].SetActive (true);
		curr_item = GameSettingsScript.items.laser;
	}
	
	public void active_eat ()
	{
		desactive_all_panel_items ();
		panel_items [2].SetActive (true);
		curr_item = GameSettingsScript.items.food;
		
	}
	
	public void active_poop ()
	{
		desactive_all_panel_items ();
		panel_items [3].SetActive (true);
		curr_item = GameSettingsScript.items.poop;
	}
	
	void desactive_all_items ()
	{
		// Hides every reference object so that select_item can then show only the chosen one.
		foreach (GameObject go in reference_go) {
			if (go.activeInHierarchy) {
				go.SetActive (false);		
			}
		}
	}
	
	void desactive_all_panel_items ()
	{
		// Hides all category panels so that the caller can show only its own.
		foreach (GameObject go in panel_items) {
			if (go.activeInHierarchy) {
				go.SetActive (false);		
			}
		}
	}
	
	public void go_home ()
	{
		if(!loadGame)
			StartCoroutine (return_house_cour ());
	}
	
	
	IEnumerator return_house_cour(){
		loadGame=true;
		// Waits for the duration BeginFade returns, so the screen is covered before the scene
		// reloads.
		float fadeTime = fadingScript.BeginFade (1);
		yield return new WaitForSeconds (fadeTime);
		Application.LoadLevel ("level");
	}
	
}
