using UnityEngine;

/// <summary>
/// The player's controller; while pausebool is set the game cannot be paused.
/// </summary>
public class Controller : MonoBehaviour
{
	public static bool pausebool;
}
