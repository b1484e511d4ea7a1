using UnityEngine;

public class RotateSample : MonoBehaviour {

	// Use this for initialization
	void Start () {

		//now rotate:
		iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(30,0,0), "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
	}
	
}
