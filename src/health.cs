using UnityEngine;

/// <summary>
/// The soldier's health, shared by the enemies that take it, the health box and the shop.
/// </summary>
public class health : MonoBehaviour
{
	public static float s;

	void Start ()
	{
		// Each mission starts at full health, the same 1000 that the shop's health item restores.
		s = 1000;
	}
}
