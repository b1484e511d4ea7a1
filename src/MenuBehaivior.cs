using UnityEngine;

public class MenuBehaivior : MonoBehaviour {
	
	public GameObject FogObj;
	public GameObject RainObj;

	// Use this for initialization
	void Start () {
		// Range(0,2) returns 0 or 1, so exactly one of fog or rain is active, each half the time.
		if(Random.Range(0,2)==1)
		{
			FogObj.SetActive(true);
			RainObj.SetActive(false);
		}
		else
		{
			FogObj.SetActive(false);
			RainObj.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {

	}
}
