/*
 * Moves its zombie toward negative X at 2.5 units per second each frame, and marks the player dead
 * when a collider with the player's name enters its trigger.
 */
using UnityEngine;
using Random = UnityEngine.Random;

[AddComponentMenu("Welsalin/Zombie Run Game-Kit/Zombie Mover")]
public class ZombieMover : MonoBehaviour
{
	PlayerAutoMove aPlayer;
	Transform player;
	float ZombieSpeed = 2.5f;
	
	void Start()
	{
		aPlayer = (PlayerAutoMove)FindObjectOfType(typeof(PlayerAutoMove));
		player = aPlayer.transform;
	}
	
	void OnTriggerEnter(Collider col)
	{
		// The match is by name only, so the player object must keep a name no other collider uses.
		if(col.name == player.name)
		{
			aPlayer.isAlive = false;
		}
	}
	
	void Update()
	{
		transform.Translate(Vector3.right * -ZombieSpeed * Time.deltaTime);
	}
}
