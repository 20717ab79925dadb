// Stand-in for NGUI, the UI library (not served by any registry): a small working replacement with
// the members that the project's code calls. A tween moves its value from `from` to `to` (or back)
// over `duration` in its Update, never inside the call that starts it.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
}

public class UISprite : MonoBehaviour
{
	public string spriteName = string.Empty;
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}
}

public abstract class UITweener : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public float duration = 1f;

	private float factor;
	private int direction;
	private bool playing;

	void Start()
	{
		// Never played: the value starts at `from`, so a panel starts closed.
		if (direction == 0) {
			Sample(factor);
		}
	}

	void Update()
	{
		if (playing) {
			factor = Mathf.Clamp(factor + direction * Time.deltaTime / duration, 0f, 1f);
			Sample(factor);
			playing = factor != (direction > 0 ? 1f : 0f);
		}
	}

	public void PlayForward()
	{
		direction = 1;
		playing = true;
	}

	public void PlayReverse()
	{
		direction = -1;
		playing = true;
	}

	/// <summary>Plays forward when it last played back or never played, else back.</summary>
	public void Toggle()
	{
		if (direction == 1) {
			PlayReverse();
		} else {
			PlayForward();
		}
	}

	public void ResetToBeginning()
	{
		factor = direction < 0 ? 1f : 0f;
		Sample(factor);
	}

	void Sample(float t)
	{
		Apply(Vector3.Lerp(from, to, t));
	}

	protected abstract void Apply(Vector3 value);
}

public class TweenScale : UITweener
{
	protected override void Apply(Vector3 value)
	{
		transform.localScale = value;
	}
}

public class TweenPosition : UITweener
{
	protected override void Apply(Vector3 value)
	{
		transform.localPosition = value;
	}
}

public class TweenRotation : UITweener
{
	protected override void Apply(Vector3 value)
	{
		transform.rotation = Quaternion.Euler(value);
	}
}
