using UnityEngine;

/// <summary>
/// Keeps the level's progress; both statics are reset when a level starts, and the level is
/// complete once TargetsFinished reaches the scene's Targets.
/// </summary>
public class GameManager : MonoBehaviour
{
	public int Targets;					//Number of targets in this level . . .

	public static int TargetsFinished;
	public static bool LevelCompleted;

	void Awake()
	{
		TargetsFinished = 0;
		LevelCompleted = false;
	}

	// Update is called once per frame
	void Update()
	{
		if(TargetsFinished >= Targets)
			LevelCompleted = true;
	}
}
