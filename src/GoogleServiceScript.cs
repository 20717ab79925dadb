using UnityEngine;

/// <summary>
/// Achievements, reported unlocked through the engine's Social API.
/// </summary>
public class GoogleServiceScript : MonoBehaviour {
	
	public enum achievements{
		second_kitten,
	};
	
	public static void valid_achievement(achievements achievement)
	{
		Social.ReportProgress(achievement.ToString(), 100.0, (bool success) => {});
	}
}
