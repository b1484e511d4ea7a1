/*
 * Spawns random zombie prefabs at a random offset ahead of the player, using a coroutine that
 * reschedules itself after each spawn. Each spawn gets a sound manager, a mover and a numbered
 * name. The delay between spawns shrinks over time, and old zombies are destroyed by name.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using System.Collections;

[AddComponentMenu("Welsalin/Zombie Run Game-Kit/Zombie Spawner")]
public class ZombieSpawner : MonoBehaviour
{
	public string UNIQUE_Name = "Zombie";
	float zMin = -10; float zMax = 10;
	float xMin = 50; float xMax = 90;
	
	public AudioClip[] ZombieSounds;
	public Transform[] Zombies;
	
	int count;
	PlayerAutoMove playerAuto;
	Transform player;
	
	public float spawnedAt = 5;
	float maxSpeed = 0.5f;
	float speedReduceRatio = 0.01f;
	
	int removeCount = 15;
	
	Transform tempZombie;
	IEnumerator zombieCreator()
	{
		count++;
		int randomZombie = Random.Range(0, Zombies.Length);
		//Randomize position
		tempZombie = Instantiate
		(
			Zombies[randomZombie],
			new Vector3(player.position.x + Random.Range(xMin, xMax), 0, player.position.z + Random.Range(zMin, zMax)),
			Zombies[randomZombie].rotation
		) as Transform;
		
		// The count suffix lets the cleanup step find this instance later: with count 20 and
		// removeCount 15, the zombie numbered 5 is destroyed.
		tempZombie.name = UNIQUE_Name + "::" + count;
		
		tempZombie.gameObject.AddComponent<ZombieAudioManager>();
		tempZombie.GetComponent<ZombieAudioManager>().zombieSounds = ZombieSounds;
		
		tempZombie.gameObject.AddComponent<ZombieMover>();
		
		yield return new WaitForSeconds(spawnedAt);
		
		
		// From the default 5 seconds, the delay drops by 0.01 per spawn and reaches the 0.5 floor
		// after about 450 spawns. From then on, 25 zombies are kept instead of 15.
		if(spawnedAt > maxSpeed)
		{
			spawnedAt -= speedReduceRatio;
		}
		
		if(spawnedAt <= maxSpeed)
		{
			removeCount = 25;
		}
		
		if(count > removeCount)
		{
			Destroy(GameObject.Find(UNIQUE_Name + "::" + (count - removeCount)));
		}
		
		// Each run spawns one zombie and then starts a new run by name, so spawning ends once
		// isAlive is false.
		if(playerAuto.isAlive)
		{
			StartCoroutine("zombieCreator");
		}
		
	}
	
	
	// Use this for initialization
	void Start ()
	{
		playerAuto = (PlayerAutoMove) FindObjectOfType(typeof(PlayerAutoMove));
		player = playerAuto.transform;
		StartCoroutine("zombieCreator");
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
