using UnityEngine;

/// <summary>
/// A kitten of the house. Reference 0 registers as the first kitten, any other as the second.
/// </summary>
public class KittenControllerScript : MonoBehaviour {
	
	public int reference;
	
	void Awake()
	{
		if(reference == 0){
			GameSettingsScript.first_kitten = this;
		}else{
			GameSettingsScript.second_kitten = this;
		}
	}
	
	public int get_reference()
	{
		return reference;
	}
	
	public void wake_up()
	{
		PlayerPrefs.SetInt("sleep"+reference, 0);
	}
}
