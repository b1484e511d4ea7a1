/*
 * Turns on one random object from ParObjArray. When that is index 0, 1 or 2, a coin flip may also
 * turn on index 1 (after 0) or index 0 (after 1 or 2).
 */
using UnityEngine;

public class StartGame : MonoBehaviour {

	public GameObject[] ParObjArray;
	
	// Use this for initialization
	void Start () {
		int rank = Random.Range(0,ParObjArray.Length);
		
		ParObjArray[rank].SetActive(true);
		
		if(rank==0)
		{
			if(Random.Range(0,2)==1)
			{
				ParObjArray[1].SetActive(true);
			}
		}
		else if(rank == 1)
		{
			if(Random.Range(0,2)==1)
			{
				ParObjArray[0].SetActive(true);
			}
		}
		else if(rank == 2)
		{
			if(Random.Range(0,2)==1)
			{
				ParObjArray[0].SetActive(true);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
