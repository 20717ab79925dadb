using UnityEngine;

/// <summary>
/// The player's feats; a feat done is saved as hf_<name> = 1.
/// </summary>
public class HFScript : MonoBehaviour {
	
	public enum list_hf{
		play_dream,
		new_cat,
	};
	
	public static void valid_hf(list_hf feat)
	{
		PlayerPrefs.SetInt("hf_"+feat, 1);
	}
}
