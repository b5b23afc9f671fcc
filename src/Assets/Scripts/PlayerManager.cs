/*
 * Holds just a player's name as a public field.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour {

	public string playerName;
}
