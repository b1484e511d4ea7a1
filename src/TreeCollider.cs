/*
 * Marks the player dead when a collider with the player's exact name enters this trigger. The
 * player is found once in Start.
 */
using UnityEngine;

[AddComponentMenu("Welsalin/Zombie Run Game-Kit/Tree Collider")]

public class TreeCollider : MonoBehaviour {

	private PlayerAutoMove aPlayer;
	private Transform player;


	// Use this for initialization
	void Start () {
		aPlayer = FindObjectOfType(typeof(PlayerAutoMove)) as PlayerAutoMove;
		player = aPlayer.transform;
	}

	
	void OnTriggerEnter (Collider col){
		if(col.name == player.name){
			aPlayer.isAlive = false;
		}
	}
	
}
