using UnityEngine;

/// <summary>
/// Fade to black between scenes. Nothing is drawn here (the engine stand-in has no renderer);
/// alpha is what the screen would show.
/// </summary>
public class FadingScript : MonoBehaviour {
	
	public float fadeTime = 0.8f;
	public float alpha = 0f;
	
	private int fadeDir = -1;
	
	void Update()
	{
		alpha = Mathf.Clamp(alpha + fadeDir * Time.deltaTime / fadeTime, 0f, 1f);
	}
	
	/// <summary>
	/// direction 1 fades to black, -1 back; returns the seconds it takes.
	/// </summary>
	public float BeginFade(int direction)
	{
		fadeDir = direction;
		return fadeTime;
	}
}
