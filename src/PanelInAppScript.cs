using UnityEngine;

/// <summary>
/// The in-app purchase panel: only shown and hidden here, nothing is sold.
/// </summary>
public class PanelInAppScript : MonoBehaviour {
	
	// True on the Amazon build, which reports no achievements.
	public static bool amazon = false;
	
	private TweenScale tweenScale;
	private PanelManagerScript panelManager;
	
	void Awake()
	{
		tweenScale = GetComponent<TweenScale>();
		if(GameObject.Find("UI Root")){
			panelManager = GameObject.Find("UI Root").GetComponent<PanelManagerScript>();
		}
	}
	
	public void Toggle()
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
