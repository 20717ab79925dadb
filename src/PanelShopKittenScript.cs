/*
 * Lets the player pick and buy a second kitten for 100 emeralds. The arrow buttons move pos
 * between 0 and 6. Each step tweens a rotation to a fixed angle per slot and hides the arrow at
 * either end. buy turns pos into a cat id that differs from the slot number, charges emeralds,
 * reports an achievement and analytics, and adds the cat through settings. With fewer than 100
 * emeralds it opens the in-app panel instead.
 */
using System.Collections;
using Prime31;
using UnityEngine;



public class PanelShopKittenScript : MonoBehaviour
{
	public FadingScript fadingScript;
	public GameObject leftArrow;
	public GameObject rightArrow;
	public GameObject myCamera;
	public AnimationCurve animationCurve;
	public TweenRotation tweenRotation;
	public GameObject ui_buy;
	public AudioClip sound_buy;
	public TweenScale tweenScaleNoMoney;
	public PanelInAppScript panelInapp;
	
	/// <summary>
	/// Carousel slot, from 0 to 6 and starting at 0. It sets both the rotation target and the cat
	/// bought.
	/// </summary>
	private int pos;
	private bool loadGame;
	private GameSettingsScript settings;
	
	void Awake()
	{
		settings = GameObject.Find ("_GameSettings").GetComponent<GameSettingsScript>();
		
		// With two or more kittens already owned, the buy UI is hidden from the start.
		if (settings.kitten_count >= 2) {
			ui_buy.SetActive (false);
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKey (KeyCode.Escape)) {
			go_home ();
		}
	}
	
	Vector3 Position_to_vector3 (int pos)
	{
		// Any pos outside 0 to 6 keeps the zero vector. Each slot adds roughly 26 to 29 degrees on
		// y; slot 3, for example, gives (6, 82, 0).
		Vector3 v3 = new Vector3 ();
		
		if (pos == 0) {
			v3 = new Vector3 (6f, 0f, 0f);
		}
		if (pos == 1) {
			v3 = new Vector3 (6f, 27f, 0f);
		}
		if (pos == 2) {
			v3 = new Vector3 (6f, 53f, 0f);
		}
		if (pos == 3) {
			v3 = new Vector3 (6f, 82f, 0f);
		} 
		if (pos == 4) {
			v3 = new Vector3 (6f, 110f, 0f);
		} 
		if (pos == 5) {
			v3 = new Vector3 (6f, 136f, 0f);
		} 
		if (pos == 6) {
			v3 = new Vector3 (6f, 162f, 0f);
		}
		
		
		
		return v3;
	}
	
	public void Go_left ()
	{
		
		if (pos > 0) {
			pos--;
		}
		
		// Reaching slot 0 hides the left arrow; otherwise the right arrow comes back if it was
		// hidden at slot 6. Go_right mirrors this.
		if (pos == 0 && leftArrow.activeInHierarchy) {
			leftArrow.SetActive (false);		
		} else if (pos != 6 && !rightArrow.activeInHierarchy) {
			rightArrow.SetActive (true);
		}
		
		// from is read from the current rotation before ResetToBeginning, so an interrupted tween
		// restarts from where the object stands, with no jump.
		tweenRotation.from = tweenRotation.transform.rotation.eulerAngles;
		tweenRotation.ResetToBeginning ();
		tweenRotation.to = Position_to_vector3 (pos);
		tweenRotation.PlayForward ();
	}
	
	public void Go_right ()
	{
		
		if (pos < 6)
			pos++;
		
		if (pos == 6 && rightArrow.activeInHierarchy) {
			rightArrow.SetActive (false);		
		} else if (pos != 0 && !leftArrow.activeInHierarchy) {
			leftArrow.SetActive (true);
		}
		
		tweenRotation.from = tweenRotation.transform.rotation.eulerAngles;
		tweenRotation.ResetToBeginning ();
		tweenRotation.to = Position_to_vector3 (pos);
		tweenRotation.PlayForward ();
	}
		
	public void buy ()
	{
		int pos_cat = 0;
		
		if (settings.emerald >= 100) {

			// The achievement is only reported when PanelInAppScript.amazon is false.
			if(!PanelInAppScript.amazon)
			{
				GoogleServiceScript.valid_achievement (GoogleServiceScript.achievements.second_kitten);
			}
			settings.emerald -= 100;
			HFScript.valid_hf(HFScript.list_hf.new_cat);
			// Slot order differs from cat id: 0→6, 1→5, 2→4, 3→0, 4→1, 5→2, 6→3. The emeralds are
			// already deducted at this point.
			if (pos == 0) {
				pos_cat = 6;
				GoogleAnalytics.Client.SendEventHit ("Emerald", "Second Kitten", "tiger", 100);
				GoogleAnalytics.Client.SendEventHit ("Chaton", "second", "tiger", 1);
			} else if (pos == 1) {
				pos_cat = 5;
				GoogleAnalytics.Client.SendEventHit ("Emerald", "Second Kitten", "blanc", 100);
				GoogleAnalytics.Client.SendEventHit ("Chaton", "second", "blanc", 1);
			} else if (pos == 2) {
				pos_cat = 4;
				GoogleAnalytics.Client.SendEventHit ("Emerald", "Second Kitten", "noir", 100);
				GoogleAnalytics.Client.SendEventHit ("Chaton", "second", "noir", 1);
			} else if (pos == 3) {
				pos_cat = 0;
				GoogleAnalytics.Client.SendEventHit ("Emerald", "Second Kitten", "blanc et noir", 100);
				GoogleAnalytics.Client.SendEventHit ("Chaton", "second", "blanc et noir", 1);
			} else if (pos == 4) {
				pos_cat = 1;
				GoogleAnalytics.Client.SendEventHit ("Emerald", "Second Kitten", "roux", 100);
				GoogleAnalytics.Client.SendEventHit ("Chaton", "second", "roux", 1);
			} else if (pos == 5) {
				pos_cat = 2;
				GoogleAnalytics.Client.SendEventHit ("Emerald", "Second Kitten", "gris", 100);
				GoogleAnalytics.Client.SendEventHit ("Chaton", "second", "gris", 1);
			} else if (pos == 6) {
				pos_cat = 3;
				GoogleAnalytics.Client.SendEventHit ("Emerald", "Second Kitten", "bengal", 100);
				GoogleAnalytics.Client.SendEventHit ("Chaton", "second", "bengal", 1);
			}
			settings.add_cat (pos_cat);
			AudioSource.PlayClipAtPoint(sound_buy, Vector3.zero);
			// Hiding the buy UI after one purchase prevents buying again on this screen.
			ui_buy.SetActive (false);
		} else {
			panelInapp.Toggle();
		}
		
	}
	
	public void go_home ()
	{
		if(!loadGame)
			StartCoroutine (go_home_cour ());
	}
	
	
	IEnumerator go_home_cour(){
		loadGame=true;
		// Waits for the duration BeginFade returns before reloading "level", so the fade finishes
		// first.
		float fadeTime = fadingScript.BeginFade (1);
		yield return new WaitForSeconds (fadeTime);
		Application.LoadLevel ("level");
	}

}
