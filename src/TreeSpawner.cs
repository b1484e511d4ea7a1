/*
 * Spawns obstacles ahead of the player. Each run of treeCreator places a random prefab 50–90 units
 * along x and ±10 along z from the player. It names the prefab UNIQUE_Name::count and adds a
 * TreeCollider. It then waits spawnedAt seconds and removes an older one, and it restarts itself
 * only while the player is alive.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Welsalin/Zombie Run Game-Kit/Tree Spawner")]

public class TreeSpawner : MonoBehaviour {

public Transform[] Trees;
public string UNIQUE_Name = "Tree";
private int spawnedAt = 2;
private float zMin = -10;
private float zMax = 10;
private float xMin = 50;
private float xMax = 90;
private int count;

private PlayerAutoMove playerAuto;
private Transform player;
private Transform tempTree;

IEnumerator treeCreator()
{
	count++;
	int randomTree = Random.Range(0, Trees.Length);	
	tempTree= (GameObject.Instantiate(Trees[randomTree], new Vector3(player.position.x + Random.Range(xMin, xMax), 0, player.position.z + Random.Range(zMin, zMax)), Trees[randomTree].rotation)) as Transform;
	tempTree.name = UNIQUE_Name + "::" + count.ToString();
	tempTree.gameObject.AddComponent<TreeCollider>();
	yield return new WaitForSeconds(spawnedAt);
	// Removes the tree five spawns back by name, so after spawn 7 it destroys "Tree::2" and keeps
	// at most the last five.
	if(count > 5)	Destroy(GameObject.Find(UNIQUE_Name + "::" + (count - 5).ToString()));
	if(playerAuto.isAlive)
	{
		StartCoroutine("treeCreator");
	}
}

// Use this for initialization
void Start () {
	playerAuto = FindObjectOfType(typeof(PlayerAutoMove)) as PlayerAutoMove;
	player = playerAuto.transform;
	StartCoroutine("treeCreator");
}

// Update is called once per frame
void Update () {

}
}
