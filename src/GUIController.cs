using UnityEngine;

/// <summary>
/// The in-game HUD's shared state, read by the enemies, pointers and overlays.
/// </summary>
public class GUIController : MonoBehaviour
{
	public static int myScore;
	public static bool gotTarget;
	public static bool isPause;
	public static bool isMissionFailed;
	public static bool isMissionComplete;
	public static bool isShop;
}
