using UnityEngine;

public class PanelTigerScript : MonoBehaviour {
	
	public TweenScale tweenScale;
	
	void Awake()
	{
	}
	
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void Toggle()
	{
		tweenScale.Toggle();
	}
}
