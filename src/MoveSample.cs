using UnityEngine;

public class MoveSample : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		//get a reference to the path:
		Vector3[] path = iTweenPath.GetPath("Path1");
			
		//now tween along the path:
		iTween.MoveTo(gameObject, iTween.Hash("path", path, "easetype", "easeInOutExpo", "looptype", "pingPong", "time", 5, "orienttopath", true, "lookahead",.1));
	}
	
}
