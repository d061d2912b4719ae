using UnityEngine;

/// <summary>
/// The game's time scale: 0 freezes the game for pause and the tutorial, 1 runs it.
/// </summary>
public class TimeManager
{
	public static float scale
	{
		get { return Time.timeScale; }
		set { Time.timeScale = value; }
	}
}
