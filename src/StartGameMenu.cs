/*
 * Awake creates a persistent GooglePlayAd object from AdObj if none is found by name. Start
 * unpauses time and audio and pins three buttons to the right screen edge. Update sends Escape to
 * gamead and keeps a persistent ButtonSound object present.
 */
using UnityEngine;

public class StartGameMenu : MonoBehaviour {

	public GameObject ButObject;
	public GameObject Leaderobject;
	public GameObject Shareobject;
	public GameObject MoreObject;
	public GameObject AdObj;

	void Awake()
	{
		GameObject GoAd = GameObject.Find("GooglePlayAd");
		if(GoAd == null)
		{
			GoAd = (GameObject)Instantiate(AdObj);
			GoAd.transform.name = "GooglePlayAd";
			DontDestroyOnLoad(GoAd);
		}
		
	}

	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		AudioListener.pause = false;
		Vector3 screenPos = camera.WorldToScreenPoint(Leaderobject.transform.position);
		// The 45-pixel margin scales with a 600-pixel reference height: at 1280x720 the x becomes
		// 1280 - 54 = 1226.
		Vector3 edgePos = new Vector3(Screen.width - 45*(Screen.height/600.0f),screenPos.y,screenPos.z);
		Leaderobject.transform.position = camera.ScreenToWorldPoint(edgePos);
		
		screenPos = camera.WorldToScreenPoint(Shareobject.transform.position);
		edgePos = new Vector3(Screen.width - 45*(Screen.height/600.0f),screenPos.y,screenPos.z);
		Shareobject.transform.position = camera.ScreenToWorldPoint(edgePos);
		
		screenPos = camera.WorldToScreenPoint(MoreObject.transform.position);
		edgePos = new Vector3(Screen.width - 45*(Screen.height/600.0f),screenPos.y,screenPos.z);
		MoreObject.transform.position = camera.ScreenToWorldPoint(edgePos);
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) { 
			gamead gameAd = (gamead)GetComponent(typeof(gamead));
			gameAd.CallAdSplash();
		}
		
		// Looks up the object every frame and creates it only if it is missing, so later scenes
		// reuse the one created first.
		GameObject ButtonSound = GameObject.Find("ButtonSound");
		if(ButtonSound == null)
		{
			ButtonSound = (GameObject)Instantiate(ButObject);
			ButtonSound.transform.name = "ButtonSound";
			DontDestroyOnLoad(ButtonSound);
		}
	}
}
