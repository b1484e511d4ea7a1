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
private float terrainLenghtSize = 50.0f;


private int removeCount = 5;
private int removeEach = 15;


/// <summary>
/// Returns the name of the collider up to 2 units below the player and marks that tile with a flag
/// if it has none.
/// </summary>
private string getName()
	{
		RaycastHit hit;
		string temp = string.Empty;
		if(Physics.Raycast(Player.position, -Vector3.up, out hit, 2))
		{
			
			temp = hit.collider.name;
			
			if(hit.transform.GetComponent<InfiniteTerrainFlag>() == null)
					hit.transform.gameObject.AddComponent<InfiniteTerrainFlag>();
		}


		return temp;

		
		
	}

	
	// add new terrains if needed
	
	private void addSideTerrains()
	{

		// Tiles are found by name, so each one needs a unique name such as "3::Floor".
		GameObject Floor = GameObject.Find(getName());
		if(Floor == null)
			return;
		InfiniteTerrainFlag Tflag = Floor.GetComponent<InfiniteTerrainFlag>();
		

		// Each tile adds only one tile ahead of it, 50 units further along x.
		if(Tflag.addSomeoneToFront == false )
		{
			
			count++;
			int randomTerrain = Random.Range(0,Terrains.Length);
			
			Transform t1 = (Transform) Instantiate(Terrains[randomTerrain], new Vector3(Floor.transform.position.x +terrainLenghtSize, Floor.transform.position.y, Floor.transform.position.z), Terrains[randomTerrain].rotation);
			t1.gameObject.AddComponent<InfiniteTerrainFlag>();
			t1.GetComponent<InfiniteTerrainFlag>().addedBySomeoneFromBehind = true;
			t1.name = count.ToString() + "::Floor";

			Tflag.addSomeoneToFront = true;
		}
		
		
		
	}
	
	void deletePlatforms()
	{


		// Removal runs in batches of 5, once more than 15 tiles are ahead of the last removal
		// point.
		if(count - (lastRemoved + removeCount) > removeEach)
		{
			for(int i=0;i<removeCount;i++)
			{
				// Names counting down from lastRemoved are destroyed; Destroy on a missing name
				// gets null.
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
