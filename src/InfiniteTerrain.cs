/*
 * Extends the ground ahead of the player. Each frame it raycasts up to 2 units down from the
 * player to find the floor tile beneath and marks it with InfiniteTerrainFlag. If that tile has
 * not yet spawned a successor, a random Terrains prefab is placed 50 units further along x and
 * named "<count>::Floor". deletePlatforms then destroys older tiles by name in batches of
 * removeCount.
 */
using UnityEngine;

[AddComponentMenu("Welsalin/Zombie Run Game-Kit/Infinite Terrain Maker")]

public class InfiniteTerrain : MonoBehaviour
{
 public Transform[] Terrains;
public Transform Player;

private int count;
private int lastRemoved = 0;

//** fixed Z size of terrain 
private float terrainWidthSize = 50.0f;
private float terrainLengthSize = 50.0f;


private int removeCount = 5;
private int removeEach = 15;


private string getName()
	{
		RaycastHit hit;
		string colliderName = string.Empty;
		if(Physics.Raycast(Player.position, -Vector3.up, out hit, 2))
		{
			
			colliderName = hit.collider.name;
			
			if(hit.transform.GetComponent<InfiniteTerrainFlag>() == null)
					hit.transform.gameObject.AddComponent<InfiniteTerrainFlag>();
		}


		return colliderName;

		
		
	}

	
	// add new terrains if needed
	
	private void addSideTerrains()
	{

		// Looks the tile up by its collider's name. When nothing is found, nothing is added this
		// frame.
		GameObject Floor = GameObject.Find(getName());
		if(Floor == null)
			return;
		InfiniteTerrainFlag floorFlag = Floor.GetComponent<InfiniteTerrainFlag>();
		

		if(floorFlag.addSomeoneToFront == false )
		{
			
			count++;
			int randomTerrain = Random.Range(0,Terrains.Length);
			
			Transform newFloor = (Transform) Instantiate(Terrains[randomTerrain], new Vector3(Floor.transform.position.x +terrainLengthSize, Floor.transform.position.y, Floor.transform.position.z), Terrains[randomTerrain].rotation);
			newFloor.gameObject.AddComponent<InfiniteTerrainFlag>();
			newFloor.GetComponent<InfiniteTerrainFlag>().addedBySomeoneFromBehind = true;
			newFloor.name = count.ToString() + "::Floor";

			// Ensures each tile spawns only one successor, however many frames the player stays on
			// it.
			floorFlag.addSomeoneToFront = true;
		}
		
		
		
	}
	
	void deletePlatforms()
	{


		// For example, with count 21 and lastRemoved 0, 21-5 = 16 > 15, so one batch is destroyed
		// and lastRemoved becomes 5.
		if(count - (lastRemoved + removeCount) > removeEach)
		{
			for(int i=0;i<removeCount;i++)
			{
				Destroy(GameObject.Find((lastRemoved - i).ToString() + "::Floor"));

			}
			lastRemoved += removeCount;
		}
	}
	
	
	
	
	void Update () 
	{
		addSideTerrains();
		deletePlatforms();
	}

}
