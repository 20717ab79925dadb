using UnityEngine;

/// <summary>
/// On UI Root: the panels of the scene. CloseAll plays back each open one; one already closing
/// stays closing.
/// </summary>
public class PanelManagerScript : MonoBehaviour {
	
	public TweenScale[] panels;
	
	public void CloseAll()
	{
		foreach(TweenScale panel in panels){
			if(panel.transform.localScale.x > 0f){
				panel.PlayReverse();
			}
		}
	}
}
