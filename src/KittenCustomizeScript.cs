using UnityEngine;

/// <summary>
/// The kitten being dressed in the accessory shop. stuff holds the 24 accessories on the model:
/// 0-5 necklaces, 6-11 hats, 12-17 glasses, 18-23 ear rings. A kitten wears one of each group,
/// saved per kitten reference.
/// </summary>
public class KittenCustomizeScript : MonoBehaviour {
	
	public int reference;
	public GameObject[] stuff = new GameObject[24];
	
	void Start()
	{
		refresh();
	}
	
	/// <summary>
	/// Puts item reference on this kitten in place of the other item of its group; -1 takes all its
	/// stuff off.
	/// </summary>
	public void save_stuff(int item)
	{
		for(int group=0;group<4;group++){
			if(item == -1 || item/6 == group){
				PlayerPrefs.SetInt("stuff_"+reference+"_"+group, item);
			}
		}
		refresh();
	}
	
	public void refresh()
	{
		for(int i=0;i<stuff.Length;i++){
			stuff[i].SetActive(PlayerPrefs.GetInt("stuff_"+reference+"_"+(i/6), -1) == i);
		}
	}
}
