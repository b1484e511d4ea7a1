/*
 * Marks a floor tile. InfiniteTerrain sets addSomeoneToFront once the tile has spawned its
 * successor, and addedBySomeoneFromBehind on spawned tiles.
 */
using UnityEngine;

public class InfiniteTerrainFlag : MonoBehaviour {

	//checkboxes

	public bool addedBySomeoneFromLeft = false;
	public bool addedBySomeoneFromRight = false;
	public bool addedBySomeoneFromBehind = false;


	public bool addSomeoneToLeft = false;
	public bool addSomeoneToRight = false;
	public bool addSomeoneToFront = false;
	public bool addSomeoneToFLeft = false;
	public bool addSomeoneToFRight = false;


}
