using UnityEngine;

/// <summary>
/// The bottom bar, on Panel_bot: opens the in-app panel.
/// </summary>
public class PanelBotScript : MonoBehaviour {
	
	public PanelInAppScript panelInApp;
	
	public void in_app_panel_toggle()
	{
		panelInApp.Toggle();
	}
}
