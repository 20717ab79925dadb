/*
 * Keeps a fixed table of text ids with their English strings; get_string returns the string for an
 * id.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts by id, in English.
/// </summary>
public class LanguageScript : MonoBehaviour {
	
	private static Dictionary<int, string> strings = new Dictionary<int, string>{
		{0, "Day"},
		{2, "Come and look after my kitten!"},
		{21, "Share with"},
		{31, "Wake your kitten up now?"},
		{32, "Play this dream again?"},
		{66, "Log in to Facebook to wake your kitten up for free."},
		{67, "Invite your friends to wake your kitten up for free."},
		{143, "h"},
		{144, "min"},
		{145, "s"},
	};
	
	public static string get_string(int id)
	{
		// An id with no entry, such as 1, makes the dictionary indexer throw KeyNotFoundException
		// rather than return null or an empty string.
		return strings[id];
	}
}
