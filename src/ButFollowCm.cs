using UnityEngine;

/// <summary>
/// Keeps this object at the main camera's position so UI parented to it stays on screen while the
/// camera moves.
/// </summary>
public class ButFollowCm : MonoBehaviour {
	GameObject MainCm;
	
	// Use this for initialization
	void Start () {
		if(MainCm==null)
		{
			MainCm=GameObject.FindGameObjectWithTag("MainCamera");
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The lookup is repeated while missing, in case the camera is tagged after Start runs.
		if(MainCm==null)
		{
			MainCm=GameObject.FindGameObjectWithTag("MainCamera");
		}
		if(MainCm!=null)
		{
			this.transform.position=MainCm.transform.position;
		}
	}
}
