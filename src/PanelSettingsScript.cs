/*
 * Runs a settings panel that opens or closes through a scale tween together with a panel manager.
 * It flips a sound flag saved in PlayerPrefs and mirrors it on a mute sprite, opens a store page,
 * and shares a store link through an Android share intent. It also redeems typed codes once each
 * for gold and emeralds on the shared settings object. Awake must run first, since Toggle and
 * Check_promo_code rely on the objects it looks up by name.
 */
using Prime31;
using UnityEngine;



public class PanelSettingsScript : MonoBehaviour
{

	public TweenScale tweenScale;
	public GameObject spriteMuted;
	public UILabel label_promo;

	private GameSettingsScript settings;
	private PanelManagerScript panelManager;

	void Awake()
	{

		settings = GameObject.Find ("_GameSettings").GetComponent<GameSettingsScript> ();
		// panelManager is only bound when an object named "UI Root" exists in the scene.
		if (GameObject.Find ("UI Root")) {
			panelManager = GameObject.Find ("UI Root").GetComponent<PanelManagerScript> ();
		}
		
	}
	
	// Use this for initialization
	void Start () {

		// The key defaults to 1, so with no saved value sound counts as on and the mute sprite
		// stays hidden.
		if (PlayerPrefs.GetInt ("sound_state", 1) == 0) {
			spriteMuted.SetActive (true);
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Toggle()
	{
		bool open = false;
		// A positive x scale is read as the panel being shown. CloseAll runs either way, and the
		// tween only toggles when the panel was closed: a click on an open panel just closes it,
		// and a click on a closed one closes the others and then opens this one.
		if (transform.localScale.x > 0f) {
			open = true;		
		}
		
		panelManager.CloseAll();
		
		if (!open) {
			tweenScale.Toggle();
		}
	}

	public void ChangeSound()
	{
		// Each call inverts the stored flag: 1 (or no saved value) becomes 0 and shows the mute
		// sprite; 0 becomes 1 and hides it.
		if (PlayerPrefs.GetInt ("sound_state", 1) == 1) {
			PlayerPrefs.SetInt ("sound_state", 0);
			spriteMuted.SetActive (true);
			CheckSoundScript.Mute();
		} else {
			PlayerPrefs.SetInt ("sound_state", 1);
			spriteMuted.SetActive(false);
			CheckSoundScript.ActiveSound();
		}
	}

	public void Rate()
	{
		Application.OpenURL ("market://details?id=com.zenvatragames.dailykitten");
	
	}

	public void Check_promo_code()
	{
		// Matching is exact against the three listed casings, so any other mix of case or any
		// surrounding space does not match.
		if (label_promo.text == "FENREVIO" || label_promo.text == "fenrevio" || label_promo.text == "Fenrevio") 
		{
			// A per-code PlayerPrefs flag lets each code pay out once per device; once it is 1,
			// later entries do nothing.
			if(PlayerPrefs.GetInt("promo_code_1", 0) == 0)
			{
				PlayerPrefs.SetInt("promo_code_1", 1);
				settings.gold += 1000;
				settings.emerald += 100;
			}
		}

		if (label_promo.text == "garvenex" || label_promo.text == "Garvenex" || label_promo.text == "GarveNex") 
		{
			if(PlayerPrefs.GetInt("promo_code_2", 0) == 0)
			{
				PlayerPrefs.SetInt("promo_code_2", 1);
				settings.gold += 100000;
				settings.emerald += 100000;
				label_promo.text = string.Empty;
			}
		}
	}

	public void ShareDailyKitten()
	{		
			// The message and the chooser title come from LanguageScript entries 2 and 21, and the
			// store link is appended after a space.
			EtceteraAndroid.shareWithNativeShareIntent (LanguageScript.get_string (2) +" https://play.google.com/store/apps/details?id=com.zenvatragames.dailykitten", string.Empty, LanguageScript.get_string(21), null);
	}
}
