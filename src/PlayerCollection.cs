/*
 * Holds one static list of collected GameObjects that all code shares.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class PlayerCollection
{
	/// <summary>
	/// Being static, this list persists across scene loads.
	/// </summary>
	public static List<GameObject> ItemCollected = new List<GameObject>();
}
