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
			GoAd = (GameObject)Instantiate(AdObj) as GameObject;
			GoAd.transform.name = "GooglePlayAd";
			DontDestroyOnLoad(GoAd);
		}
		
	}

	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		AudioListener.pause = false;
		Vector3 tempv = camera.WorldToScreenPoint(Leaderobject.transform.position);
		Vector3 tempv2 = new Vector3(Screen.width - 45*(Screen.height/600.0f),tempv.y,tempv.z);
		Vector3 tempv3 = camera.ScreenToWorldPoint(tempv2);
		Leaderobject.transform.position = tempv3;
		
		tempv = camera.WorldToScreenPoint(Shareobject.transform.position);
		tempv2 = new Vector3(Screen.width - 45*(Screen.height/600.0f),tempv.y,tempv.z);
		tempv3 =	camera.ScreenToWorldPoint(tempv2);
		Shareobject.transform.position = tempv3;
		
		tempv = camera.WorldToScreenPoint(MoreObject.transform.position);
		tempv2 = new Vector3(Screen.width - 45*(Screen.height/600.0f),tempv.y,tempv.z);
		tempv3 =	camera.ScreenToWorldPoint(tempv2);
		MoreObject.transform.position = tempv3;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) { 
			gamead cc1 = (gamead)GetComponent(typeof(gamead));
			cc1.CallAdSplash();
		}
		
		GameObject ButtonSound = GameObject.Find("ButtonSound");
		if(ButtonSound == null)
		{
			ButtonSound = (GameObject)Instantiate(ButObject) as GameObject;
			ButtonSound.transform.name = "ButtonSound";
			DontDestroyOnLoad(ButtonSound);
		}
	}
}
