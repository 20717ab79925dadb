using UnityEngine;

/// <summary>
/// The player's saved state, on the object _GameSettings: money, kittens, dream games played and
/// active items. Every change is saved in PlayerPrefs at once, so it survives a scene load.
/// </summary>
public class GameSettingsScript : MonoBehaviour {
	
	public enum items{
		wool,
		laser,
		food,
		poop,
	};
	
	public static KittenControllerScript first_kitten;
	public static KittenControllerScript second_kitten;
	
	// Kitten type (0 to 6) by kitten reference; room for three kittens.
	public int[] my_kittens = new int[3];
	// Dream games played: run games at the kitten reference, jump games at reference + 3.
	public bool[] game = new bool[6];
	// Active item reference by kind of item, -1 when none was bought.
	public int[] item_active = new int[4];
	
	private int _gold;
	private int _emerald;
	private int _kitten_count;
	
	// Power 1 to 3 by item reference. Wool 0-2, laser 3-5, food 6-8 and poop 20-22 count 1, 2, 3
	// stars and the gem items 9, 13, 16, 23 are 3, after their names; the game's code names no power
	// for 10-12, 14-15 and 17-19, so these count 1, 2, 3 in order of reference.
	private static int[] power_items = {1,2,3, 1,2,3, 1,2,3, 3, 1,2,3, 3, 1,2, 3, 1,2,3, 1,2,3, 3};
	
	public int gold{
		get{ return _gold; }
		set{ _gold = value; PlayerPrefs.SetInt("gold", value); }
	}
	
	public int emerald{
		get{ return _emerald; }
		set{ _emerald = value; PlayerPrefs.SetInt("emerald", value); }
	}
	
	public int kitten_count{
		get{ return _kitten_count; }
	}
	
	void Awake()
	{
		_gold = PlayerPrefs.GetInt("gold", 0);
		_emerald = PlayerPrefs.GetInt("emerald", 0);
		_kitten_count = PlayerPrefs.GetInt("kitten_count", 1);
		for(int i=0;i<my_kittens.Length;i++){
			my_kittens[i] = PlayerPrefs.GetInt("my_kitten_"+i, 0);
		}
		for(int i=0;i<game.Length;i++){
			game[i] = PlayerPrefs.GetInt("game_"+i, 0) == 1;
		}
		for(int i=0;i<item_active.Length;i++){
			item_active[i] = PlayerPrefs.GetInt("item_active_"+i, -1);
		}
	}
	
	/// <summary>
	/// Gives the next kitten reference the type and counts one more kitten.
	/// </summary>
	public void add_cat(int type)
	{
		my_kittens[_kitten_count] = type;
		PlayerPrefs.SetInt("my_kitten_"+_kitten_count, type);
		_kitten_count++;
		PlayerPrefs.SetInt("kitten_count", _kitten_count);
	}
	
	/// <summary>
	/// kind 0 is the run game, kind 1 the jump game.
	/// </summary>
	public void play_game(int reference, int kind)
	{
		game[reference + kind*3] = true;
		PlayerPrefs.SetInt("game_"+(reference + kind*3), 1);
	}
	
	public void set_item_active(items kind, int reference)
	{
		item_active[(int)kind] = reference;
		PlayerPrefs.SetInt("item_active_"+(int)kind, reference);
	}
	
	public int get_power_item_ref(int reference)
	{
		return power_items[reference];
	}
}
