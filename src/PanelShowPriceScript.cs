/*
 * Shows the gem cost of waking a sleeping kitten or replaying a dream game, and takes payment for
 * it. PanelSleepScript sets curr_state before calling Toggle, which fills in the text and price
 * for that state. pay then calls back into the sleep panel, or opens the in-app purchase path when
 * gems fall short.
 */
using UnityEngine;

public class PanelShowPriceScript : MonoBehaviour {
	
	public enum state{
		wake_up,
		replay,
	};
	
	public PanelSleepScript panelSleep;
	
	public UILabel text;
	public UILabel price;
	public state curr_state;
	public GameObject facebookButton;
	public GameObject buttonBuy;
	public TweenScale tweenScaleNoMoney;
	
	private TweenScale tweenScale;
	private GameSettingsScript settings;
	private PanelManagerScript panelManager;
	private PanelBotScript panelBot;
	
	
	void Awake()
	{
		// UI Root and Panel_bot are optional lookups. Without Panel_bot, panelBot stays null and
		// pay falls back to the no-money tween.
		if(GameObject.Find("UI Root")){
			panelManager = GameObject.Find("UI Root").GetComponent<PanelManagerScript>();
		}
		
		if(GameObject.Find("Panel_bot")){
			panelBot = GameObject.Find("Panel_bot").GetComponent<PanelBotScript>();
		}
		
		settings = GameObject.Find ("_GameSettings").GetComponent<GameSettingsScript>();
		tweenScale = GetComponent<TweenScale>();
		
		curr_state = state.wake_up;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void Toggle()
	{
		// At tutorial step 11 the wake-up price reads 0. The replay state hides the social button
		// and centres the buy button at x 0.
		if(curr_state == state.wake_up && PlayerPrefs.GetInt("tutorial",0)==11){
			text.text = LanguageScript.get_string(31);
			price.text =  "0";
			facebookButton.SetActive(true);
			buttonBuy.transform.localPosition = new Vector3(-80f,-40f,0f);
		}else if(curr_state == state.wake_up){
			text.text = LanguageScript.get_string(31);
			price.text =  "7";
			facebookButton.SetActive(true);
			buttonBuy.transform.localPosition = new Vector3(-80f,-40f,0f);
		}else if(curr_state == state.replay){
			text.text = LanguageScript.get_string(32);
			price.text =  "2";
			facebookButton.SetActive(false);
			buttonBuy.transform.localPosition = new Vector3(0f,-40f,0f);
		}
		
		bool open = false;
		// The open state is read before CloseAll, so the tween runs only to open a panel that was
		// closed.
		if(transform.localScale.x > 0f){
			open = true;
		}
		
		panelManager.CloseAll();
		
		if(!open){
			tweenScale.Toggle();
		}
	}
	
	public void close()
	{
		tweenScale.Toggle();
		panelSleep.toggle_same_kitte();
	}
	
	public void pay()
	{
		if(curr_state == state.wake_up && settings.emerald >= 7){
			panelSleep.pay_wake_up();
			// At tutorial step 12 nothing is charged; otherwise the 7 gems of the price are taken.
			if(PlayerPrefs.GetInt("tutorial",0) !=12){
				settings.emerald -= 7;
			}
		}else if(curr_state == state.wake_up){
			// Without enough gems this panel closes and the purchase panel is shown instead.
			tweenScale.Toggle();
			if(panelBot){
				panelBot.in_app_panel_toggle();
			}else{
				tweenScaleNoMoney.Toggle();
			}
		}
		
		if(curr_state == state.replay && settings.emerald >= 2){
			panelSleep.replay_game();
			settings.emerald -= 2;
			GoogleAnalytics.Client.SendEventHit("Emerald", "Dream", "salon", 2);
		}else if(curr_state == state.replay){
			tweenScale.Toggle();
			if(panelBot){
				panelBot.in_app_panel_toggle();
			}else{
				tweenScaleNoMoney.Toggle();
			}
		}
	}
	
}
