using UnityEngine;

/// <summary>
/// The player's tasks; a task done is saved as task_<name> = 1.
/// </summary>
public class TaskScript : MonoBehaviour {
	
	public enum list_task{
		play_dreams,
		buy_hat,
	};
	
	public static void valid_task(list_task task)
	{
		PlayerPrefs.SetInt("task_"+task, 1);
	}
}
