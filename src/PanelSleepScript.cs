/*
 * Shows a sleeping kitten's remaining sleep time and the actions it offers: a paid wake-up, a
 * social wake-up, or one of two dream games. toggle stores the kitten and the seconds left, then a
 * self-restarting coroutine counts down once a second. When a game was already played, the request
 * goes to PanelShowPriceScript in replay state. Its pay calls replay_game, which fades out and
 * loads the chosen scene.
 */
using UnityEngine;
using System;
using System.Collections;
using Facebook.Unity;

public class PanelSleepScript : MonoBehaviour {

	public UILabel labelTime;
	
	public PanelShowPriceScript panelShowPrice;
	public FadingScript fadingScript;
	public TweenScale TweenScalePanelWakeUpFacebook;
	public UILabel labelFacebook;
	
	public GameObject[] notifDream;
	
	// pour la simple transition d'une scene à une autre
	private bool loadGame = false;
	private TweenScale tweenScale;
	private KittenControllerScript lastKitten;
	private GameSettingsScript settings;
	/// <summary>
	/// Seconds of sleep left; remove_one_sec counts it down and never lets it go below zero.
	/// </summary>
	private int TimeSec;
	/// <summary>
	/// 0 means the run game and any other value the jump game; set when a replay is offered and
	/// read by replay_game.
	/// </summary>
	private int last_game_ask;
	
	private PanelManagerScript panelManager;
	
	void Awake()
	{
		tweenScale = GetComponent<TweenScale>();
		settings = GameObject.Find ("_GameSettings").GetComponent<GameSettingsScript>();
		if(GameObject.Find("UI Root")){
			panelManager = GameObject.Find("UI Root").GetComponent<PanelManagerScript>();
		}
	}
	
	void OnDisable()
	{
		// Matches the name-based start, so the countdown stops when the panel object is disabled.
		StopCoroutine("remove_one_sec");
	}
	
	public void toggle(KittenControllerScript kittenController,int TimeToWait)
	{
		// Stops any earlier countdown, so two loops never tick the same counter.
		StopAllCoroutines();
		
		bool open = false;
		if(transform.localScale.x > 0f){
			open = true;
		}
		
		panelManager.CloseAll();
		
		if(!open){
			tweenScale.Toggle();
		}
		
		lastKitten = kittenController;
		TimeSec = TimeToWait;
		format_time();
		
		// Dream notices: index 1 follows dream_jump and index 0 follows dream_run, and a stored 0
		// hides the notice.
		if(PlayerPrefs.GetInt("dream_jump",0) == 0){
			notifDream[1].SetActive(false);
		}else{
			notifDream[1].SetActive(true);
		}
		
		if(PlayerPrefs.GetInt("dream_run",0) == 0){
			notifDream[0].SetActive(false);
		}else{
			notifDream[0].SetActive(true);
		}
		
		StartCoroutine("remove_one_sec");
	}
	
	public void toggle_same_kitte()
	{
		StopAllCoroutines();
		
		tweenScale.Toggle();
		
		format_time();
		
		
		StartCoroutine("remove_one_sec");
	}
	
	IEnumerator remove_one_sec()
	{
		yield return new WaitForSeconds(1f);
		TimeSec--;
		if(TimeSec < 0){
			TimeSec = 0;
		}
		format_time();
		
		// Restarting by name keeps one loop per tick that StopCoroutine with the same name can
		// still stop.
		StartCoroutine("remove_one_sec");
	}
	
	void format_time()
	{
		int sec = 0;
		int min = 0;
		int hour = 0;
		
		string str = string.Empty;
		
		
		
		// Example: 3725 s gives 1 h, 2 min, 5 s. Hours and minutes are left out when zero, but
		// seconds always appear, so 0 shows as 0 with the seconds suffix.
		hour = TimeSec / 3600;
		min = (TimeSec % 3600)/60; 
		sec = TimeSec % 60;
		
		if(hour > 0){
			str += hour + LanguageScript.get_string(143) + " ";
		}
		if(min > 0){
			str += min + LanguageScript.get_string(144) + " ";
		}
		str += sec + "" + LanguageScript.get_string(145);
		
		labelTime.text = str;
	}
	
	public void wake_up_kitten()
	{
		// Calls this class's private Toggle, not the price panel's, then switches the price panel
		// to wake_up.
		Toggle();
		panelShowPrice.curr_state = PanelShowPriceScript.state.wake_up;
		panelShowPrice.Toggle();
	}
	
	public void ShowPanelFacebookWakeUp()
	{
		if(!FB.IsLoggedIn){
			labelFacebook.text = LanguageScript.get_string(66);
			
		}else{
			labelFacebook.text = LanguageScript.get_string(67);
			
		}
		TweenScalePanelWakeUpFacebook.Toggle();
	
		panelShowPrice.Toggle();
	}
	
	public void Close_panel_facebook()
	{
		TweenScalePanelWakeUpFacebook.Toggle();
		panelShowPrice.Toggle();
	}
	
	public void pay_wake_up()
	{
		lastKitten.wake_up();
		panelShowPrice.Toggle();
		
		// The analytics label depends only on whether the tutorial step is 15.
		if(PlayerPrefs.GetInt("tutorial",0) != 15){
			GoogleAnalytics.Client.SendEventHit("Wake up", "free - tutorial", "etape", 1);
		}else{
			GoogleAnalytics.Client.SendEventHit("Wake up", "50", "etape", 1);
		}
	}
	
	public void pay_wake_up_potion()
	{
		lastKitten.wake_up();
	}
	
	public void FacebookInvitWakeUp()
	{
		GoogleAnalytics.Client.SendEventHit("Wake up", "facebook","etape", 1);
		
		lastKitten.wake_up();
		TweenScalePanelWakeUpFacebook.Toggle();
	}
	
	public void launch_running_game()
	{
		// game holds the run game at the kitten's reference and the jump game at reference + 3. A
		// set flag sends the request to the replay price instead of launching.
		if(!settings.game[lastKitten.get_reference()]){
			settings.play_game(lastKitten.get_reference(),0);
			TaskScript.valid_task(TaskScript.list_task.play_dreams);
			notifDream[0].SetActive(false);
			PlayerPrefs.SetInt("dream_run",0);
			GC.Collect();
			Application.LoadLevel("run");
		}else{
			last_game_ask = 0;
			panelShowPrice.curr_state = PanelShowPriceScript.state.replay;
			panelShowPrice.Toggle();
			Toggle();
		}
	}
	
	public void launch_jump_snow()
	{
		if(!settings.game[lastKitten.get_reference()+3]){
			settings.play_game(lastKitten.get_reference(),1);
			HFScript.valid_hf(HFScript.list_hf.play_dream);
			GC.Collect();
			notifDream[1].SetActive(false);
			PlayerPrefs.SetInt("dream_jump",0);
			Application.LoadLevel("jump_snow");
		}else{
			last_game_ask = 1;
			panelShowPrice.curr_state = PanelShowPriceScript.state.replay;
			panelShowPrice.Toggle();
			Toggle();
		}
	}
	
	public void replay_game()
	{
		if(last_game_ask == 0){
			settings.play_game(lastKitten.get_reference(),0);
			GC.Collect();
			// loadGame is never reset, so only the first replay request starts a scene load.
			if(!loadGame){
				StartCoroutine(LaunchRun());
			}
		}else{
			settings.play_game(lastKitten.get_reference(),1);
			GC.Collect();
			if(!loadGame){
				StartCoroutine(LaunchSnow());
			}
		}
	}
	
	IEnumerator LaunchRun()
	{
		loadGame = true;
		
		float fadeTime = fadingScript.BeginFade(1);
		yield return new WaitForSeconds(fadeTime);
		
		Application.LoadLevel("run");
	}
	
	IEnumerator LaunchSnow()
	{
		loadGame = true;
		
		float fadeTime = fadingScript.BeginFade(1);
		yield return new WaitForSeconds(fadeTime);
		
		Application.LoadLevel("jump_snow");
	}
	
	private void Toggle()
	{
		bool open = false;
		if(transform.localScale.x > 0f){
			open = true;
		}
		
		panelManager.CloseAll();
		
		if(!open){
			tweenScale.Toggle();
		}
	}
}
