/*
 * Drives a kitten accessory shop screen: tab buttons show one accessory category at a time, a
 * chosen item's reference and price arrive through last_reference_and_price, and buy spends gold
 * or gems on it. Ownership of the 24 items lives in a static bool array that Awake loads from
 * PlayerPrefs and that buy writes back one key per purchase. An item can be locked until a day
 * count is reached, and then the buy button is swapped for a day notice. With two kittens, side
 * icons and tweens switch which kitten the customizer edits, and sleeping kittens are hidden.
 * Escape fades out to the main level.
 */
using UnityEngine;
using System.Collections;

public class PanelShopScript : MonoBehaviour {
	
	public GameObject necklace;
	public GameObject hat;
	public GameObject glass;
	public GameObject ears;
	
	public UILabel price_label;
	public GameObject price_and_buy;
	public TweenPosition[] kitten_tween_pos;
	public UISprite[] sprite_side;
	public GameObject multiple_cat;
	public GameObject kitten;
	public GameObject parent_buy;
	public TweenPosition tweenPositionItemPurchasedPanel;
	public TweenScale panelNoMoneyScale;
	public UISprite sprite_money;
	public AudioClip caisse_sound;
	public FadingScript fadingScript;
	
	public GameObject button_buy;
	public GameObject button_day;
	public UILabel label_day;
	
	public PanelInAppScript panelInApp;
	public PanelInAppScript panelInAppGold;
	
	// pour la simple transition d'une scene à une autre
	private bool loadGame = false;
	/// <summary>
	/// True when the current item is priced in gems rather than gold; it picks both the currency
	/// icon and which balance buy checks.
	/// </summary>
	private bool emerald = false;
	private GameSettingsScript _settings;
	/// <summary>
	/// Reference and price of the item last offered for sale; buy reads these, so it always acts on
	/// whatever last_reference_and_price stored most recently.
	/// </summary>
	private int _reference;
	private int _price;
	/// <summary>
	/// Owned flags indexed by item reference 0–23; static, so every instance shares it, and each
	/// Awake reloads it from PlayerPrefs.
	/// </summary>
	private static bool[] all_stuff;
	private KittenCustomizeScript kitten_custo;
	// Use this for initialization
	void Awake () 
	{
		_settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		kitten_custo = GameObject.Find("kitten").GetComponent<KittenCustomizeScript>();
		
		all_stuff = new bool[24];
		int v = 0;
		for(int i=0;i<all_stuff.Length;i++){
			// Key all_stuff_<i> holding 1 marks item i as owned; the default 0 and any other value
			// read as not owned.
			v = PlayerPrefs.GetInt("all_stuff_"+i,0);
			if(v == 1){
				all_stuff[i] = true;
			}else{
				all_stuff[i] = false;
			}
		}
		
		// The price and buy group stays hidden until an item not yet owned is offered.
		price_and_buy.SetActive(false);
	}
	
	void Start()
	{
		
		// With one kitten the kitten switcher is hidden, and a sleeping kitten is simply not
		// shown.
		if(_settings.kitten_count == 1){
			if(PlayerPrefs.GetInt("sleep"+GameSettingsScript.first_kitten.get_reference(),0)==1){
				kitten.SetActive(false);
			}
			multiple_cat.SetActive(false);
		}else{
			// With two kittens each side icon shows the kitten's head or a sleep icon; if the
			// first kitten is asleep the second is selected, so the customizer starts on an awake
			// one.
			if(PlayerPrefs.GetInt("sleep"+GameSettingsScript.first_kitten.get_reference(),0)==0){
				sprite_side[0].spriteName = "head_kitten_"+_settings.my_kittens[GameSettingsScript.first_kitten.get_reference()]+"";
			}else{
				sprite_side[0].spriteName = "icon_sleep";
				select_second_kitten();
			}
			
			if(PlayerPrefs.GetInt("sleep"+GameSettingsScript.second_kitten.get_reference(),0)==0){
				sprite_side[1].spriteName = "head_kitten_"+_settings.my_kittens[GameSettingsScript.second_kitten.get_reference()]+"";
			}else{
				sprite_side[1].spriteName = "icon_sleep";
			}
			
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// GetKey is true on every frame the key is held, so go_back_home relies on its loadGame
		// guard to start the fade only once.
		if(Input.GetKey(KeyCode.Escape)){
			go_back_home();
		}
	}
	
	void toggle_purchased()
	{
		tweenPositionItemPurchasedPanel.PlayForward();
		// Coroutines started by name can only be stopped by name, so stopping before restarting
		// resets the 1.5 s timer when purchases come in quick succession.
		StopCoroutine("toggle_back_item_purchased");
		StartCoroutine("toggle_back_item_purchased");
	}
	
	IEnumerator toggle_back_item_purchased()
	{
		yield return new WaitForSeconds(1.5f);
		tweenPositionItemPurchasedPanel.PlayReverse();
	}
	
	public void last_reference_and_price(int reference, int price, bool em)
	{
		// A day-locked item swaps the buy button for the day notice written by check_available;
		// otherwise ownership decides whether a price is shown.
		if(check_available(reference)){
			button_day.SetActive(false);
			button_buy.SetActive(true);
			
			// Reference -1 skips already_bough, which would otherwise index the array out of
			// range, and is passed on to save_stuff like an owned item.
			if(reference != -1 && !already_bough(reference)){
				price_and_buy.SetActive(true);
				price_label.text = price+"";
				_price = price;
				_reference = reference;
			}else{
				price_and_buy.SetActive(false);
				// An owned item costs nothing; the customizer is told to save it directly.
				kitten_custo.save_stuff(reference);
			}
			
			emerald = em;
			if(emerald){
				sprite_money.spriteName = "gemmes";
			}else{
				sprite_money.spriteName = "gold_piece";
			}
		}else{
			button_day.SetActive(true);
			button_buy.SetActive(false);
		}
	}
	
	private bool check_available(int reference)
	{
		// The day count defaults to 1 when never stored. The label doubles as the result: it
		// starts as "..." and only a locked item overwrites it.
		int nbr_day = PlayerPrefs.GetInt("nbr_day",1);
		
		label_day.text = "...";
		Debug.Log("reference: "+reference);
		// Four groups each lock their first four references behind growing day thresholds: 0–3
		// need 3, 5, 7, 9; 6–9 need 2, 4, 6, 8; 12–15 need 3, 5, 7, 9; 18–21 need 4, 6, 8, 10. Any
		// other reference is never locked.
		if(reference == 0){
			if(nbr_day < 3){
				label_day.text = LanguageScript.get_string(0) + " "+ 3;
			}
		}
		else if(reference == 1){
			if(nbr_day < 5){
				label_day.text = LanguageScript.get_string(0) + " "+ 5;
			}
		}
		else if(reference == 2){
			if(nbr_day < 7){
				label_day.text = LanguageScript.get_string(0) + " "+ 7;
			}
		}
		else if(reference == 3){
			if(nbr_day < 9){
				label_day.text = LanguageScript.get_string(0) + " "+ 9;
			}
		}
		
		if(reference == 6){
			if(nbr_day < 2){
				label_day.text = LanguageScript.get_string(0) + " "+ 2;
			}
		}
		else if(reference == 7){
			if(nbr_day < 4){
				label_day.text = LanguageScript.get_string(0) + " "+ 4;
			}
		}
		else if(reference == 8){
			if(nbr_day < 6){
				label_day.text = LanguageScript.get_string(0) + " "+ 6;
			}
		}
		else if(reference == 9){
			if(nbr_day < 8){
				label_day.text = LanguageScript.get_string(0) + " "+ 8;
			}
		}
		
		if(reference == 12){
			if(nbr_day < 3){
				label_day.text = LanguageScript.get_string(0) + " "+ 3;
			}
		}
		else if(reference == 13){
			if(nbr_day < 5){
				label_day.text = LanguageScript.get_string(0) + " "+ 5;
			}
		}
		else if(reference == 14){
			if(nbr_day < 7){
				label_day.text = LanguageScript.get_string(0) + " "+ 7;
			}
		}
		else if(reference == 15){
			if(nbr_day < 9){
				label_day.text = LanguageScript.get_string(0) + " "+ 9;
			}
		}
		
		if(reference == 18){
			if(nbr_day < 4){
				label_day.text = LanguageScript.get_string(0) + " "+ 4;
			}
		}
		else if(reference == 19){
			if(nbr_day < 6){
				label_day.text = LanguageScript.get_string(0) + " "+ 6;
			}
		}
		else if(reference == 20){
			if(nbr_day < 8){
				label_day.text = LanguageScript.get_string(0) + " "+ 8;
			}
		}
		else if(reference == 21){
			if(nbr_day < 10){
				label_day.text = LanguageScript.get_string(0) + " "+ 10;
			}
		}
		
		// Example: reference 7 with nbr_day 3 sets the label because 3 < 4, so false is returned;
		// with nbr_day 4 the label stays "..." and true is returned.
		if(label_day.text != "..."){
			return false;
		}else{
			return true;
		}
	}
	
	public void select_first_kitten()
	{
		// Acts only when the customizer is on the other kitten, so both position tweens toggle
		// once per real switch and stay in step.
		if(kitten_custo.reference != GameSettingsScript.first_kitten.get_reference()){
			kitten_custo.reference = GameSettingsScript.first_kitten.get_reference();
			kitten_tween_pos[0].Toggle();
			kitten_tween_pos[1].Toggle();
			
			// A sleeping kitten hides both the kitten and the buy area; an awake one has its
			// customizer refreshed for the new reference.
			if(PlayerPrefs.GetInt("sleep"+GameSettingsScript.first_kitten.get_reference(),0)==1){
				kitten.SetActive(false);
				parent_buy.SetActive(false);
			}else{
				parent_buy.SetActive(true);
				kitten.SetActive(true);
				kitten_custo.refresh();
			}
		}
	}
	
	public void select_second_kitten()
	{
		// Requires exactly two kittens, while Start treats any count other than one as the
		// two-kitten case.
		if(_settings.kitten_count == 2){
			if(kitten_custo.reference != GameSettingsScript.second_kitten.get_reference()){
				kitten_custo.reference = GameSettingsScript.second_kitten.get_reference();
				kitten_tween_pos[0].Toggle();
				kitten_tween_pos[1].Toggle();
				
				if(PlayerPrefs.GetInt("sleep"+GameSettingsScript.second_kitten.get_reference(),0)==1){
					parent_buy.SetActive(false);
					kitten.SetActive(false);
				}else{
					parent_buy.SetActive(true);
					kitten.SetActive(true);
					kitten_custo.refresh();
				}
			}
		}
	}
	
	public bool already_bough(int reference)
	{
		// No bounds check, so callers must pass a reference in 0–23.
		return all_stuff[reference];
	}
	
	public void buy()
	{
		// Both currency blocks run on every call, but the emerald flag lets only one of them act:
		// a purchase if the balance covers _price, otherwise the matching in-app panel.
		if(_settings.gold >= _price && !emerald){
			AudioSource.PlayClipAtPoint(caisse_sound, Vector3.zero);
			
			_settings.gold -= _price;
			toggle_purchased();
			price_and_buy.SetActive(false);
			// Ownership is set in memory and in PlayerPrefs together, so a later Awake reload
			// agrees with this session.
			all_stuff[_reference] = true;
			PlayerPrefs.SetInt("all_stuff_"+_reference, 1);
			kitten_custo.save_stuff(_reference);
			
			// References 6–11 also complete the hat-buying task.
			if(_reference >= 6 && _reference <= 11){
				TaskScript.valid_task(TaskScript.list_task.buy_hat);
			}
			
			Send_analytics(_reference);
		}else if(!emerald){
			panelInAppGold.Toggle();
		}
		
		if(_settings.emerald >= _price && emerald){ 
			AudioSource.PlayClipAtPoint(caisse_sound, Vector3.zero);
			
			_settings.emerald -= _price;
			toggle_purchased();
			price_and_buy.SetActive(false);
			all_stuff[_reference] = true;
			PlayerPrefs.SetInt("all_stuff_"+_reference, 1);
			kitten_custo.save_stuff(_reference);
			
			
			if(_reference >= 6 && _reference <= 11){
				TaskScript.valid_task(TaskScript.list_task.buy_hat);
			}
			
			Send_analytics(_reference);
		}else if(emerald){
			panelInApp.Toggle();
		}
	}
	
	/// <summary>
	/// Sends one analytics event per known reference: the day-locked references use category Achat
	/// with value 1, while 4–5, 10–11, 16–17 and 22–23 use category Emerald with a per-item value.
	/// Any other reference sends nothing.
	/// </summary>
	private void Send_analytics(int reference)
	{
		if(reference == 0){
			GoogleAnalytics.Client.SendEventHit ("Achat", "stuff", "collier rouge", 1);
		}else if(reference == 1){
			GoogleAnalytics.Client.SendEventHit ("Achat", "stuff", "collier bleu papillon", 1);
		}else if(reference == 2){
			GoogleAnalytics.Client.SendEventHit ("Achat", "stuff", "collier blanc", 1);
		}else if(reference == 3){
			GoogleAnalytics.Client.SendEventHit ("Achat", "stuff", "collier noir", 1);
		}
		
		else if(reference == 4){
			GoogleAnalytics.Client.SendEventHit ("Emerald", "Stuff", "collier noir papillon", 25);
		}else if(reference == 5){
			GoogleAnalytics.Client.SendEventHit ("Emerald", "Stuff", "collier gold", 75);
		}
		
		else if(reference == 6){
			GoogleAnalytics.Client.SendEventHit ("Achat", "stuff", "chapeau noir", 1);
		}else if(reference == 7){
			GoogleAnalytics.Client.SendEventHit ("Achat", "stuff", "chapeau mexicain", 1);
		}else if(reference == 8){
			GoogleAnalytics.Client.SendEventHit ("Achat", "stuff", "chapeau bateau", 1);
		}else if(reference == 9){
			GoogleAnalytics.Client.SendEventHit ("Achat", "stuff", "chapeau cerf", 1);
		}
		
		else if(reference == 10){
			GoogleAnalytics.Client.SendEventHit ("Emerald", "Stuff", "pasteque", 45);
		}else if(reference == 11){
			GoogleAnalytics.Client.SendEventHit ("Emerald", "Stuff", "breadcat", 85);
		}
		
		else if(reference == 12){
			GoogleAnalytics.Client.SendEventHit ("Achat", "stuff", "lunette noir", 1);
		}else if(reference == 13){
			GoogleAnalytics.Client.SendEventHit ("Achat", "stuff", "lunette rouge", 1);
		}else if(reference == 14){
			GoogleAnalytics.Client.SendEventHit ("Achat", "stuff", "lunette verte", 1);
		}else if(reference == 15){
			GoogleAnalytics.Client.SendEventHit ("Achat", "stuff", "lunette jaune", 1);
		}
		
		else if(reference == 16){
			GoogleAnalytics.Client.SendEventHit ("Emerald", "Stuff", "lunette bleu", 15);
		}else if(reference == 17){
			GoogleAnalytics.Client.SendEventHit ("Emerald", "Stuff", "moustache", 35);
		}
		
		else if(reference == 18){
			GoogleAnalytics.Client.SendEventHit ("Achat", "stuff", "boucle violette", 1);
		}else if(reference == 19){
			GoogleAnalytics.Client.SendEventHit ("Achat", "stuff", "boucle rouge", 1);
		}else if(reference == 20){
			GoogleAnalytics.Client.SendEventHit ("Achat", "stuff", "boucle bleu", 1);
		}else if(reference == 21){
			GoogleAnalytics.Client.SendEventHit ("Achat", "stuff", "boucle double bleu", 1);
		}
		
		else if(reference == 22){
			GoogleAnalytics.Client.SendEventHit ("Emerald", "Stuff", "boucle etoile", 20);
		}else if(reference == 23){
			GoogleAnalytics.Client.SendEventHit ("Emerald", "Stuff", "boucle baton", 35);
		}
		
	}
	
	public void aff_hat()
	{
		// hide_all runs first, so exactly one accessory category is visible after each tab press.
		hide_all();
		hat.SetActive(true);
	}
	
	public void aff_ears()
	{
		hide_all();
		ears.SetActive(true);
	}
	
	public void aff_necklace()
	{
		hide_all();
		necklace.SetActive(true);
	}
	
	public void aff_glass()
	{
		hide_all();
		glass.SetActive(true);
	}
	
	public void hide_all()
	{
		ears.SetActive(false);
		glass.SetActive(false);
		necklace.SetActive(false);
		hat.SetActive(false);
	}
	
	public void go_back_home()
	{
		// loadGame is set when the coroutine starts and never cleared, so every call after the
		// first does nothing.
		if(!loadGame){
			StartCoroutine(return_house_cour());
		}
	}
	
	IEnumerator return_house_cour()
	{
		loadGame = true;
		
		// Waits for the duration returned by the fade before loading the level scene.
		float fadeTime = fadingScript.BeginFade(1);
		yield return new WaitForSeconds(fadeTime);
		
		Application.LoadLevel("level");
	}
}
