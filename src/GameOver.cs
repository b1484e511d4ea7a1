/*
 * Runs the in-run and game-over UI. Start hides the results panels, pins the pause button near the
 * right screen edge, and loads the high score and rating counters from PlayerPrefs. It also begins
 * a self-repeating ambient sound. Each frame, Update copies the HUD score into text and starts the
 * milestone animation at each new hundred meters. When the player dies, it plays the death effects
 * and calls DealOver two seconds later, which shows and saves the scores. The pause, resume and
 * exit handlers change the time scale and audio and call the gamead component for ads, rating and
 * score submission.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {

	public GameObject TitleObj;
	public GameObject AgainObj;
	public GameObject MenuObj;
	public GameObject SubmitObj;
	public GameObject CurScoreObj;
	public GameObject BestScoreObj;
	public GameObject BloodObj;
	public GameObject ArmObj;
	public GameObject PauseButObj;
	public GameObject PauseObj;
	public GameObject RateObj;
	public AudioSource RunClip;
	public AudioSource DeadClip;
	public AudioSource ChuaiClip;
	public TextMesh CurTxt;
	public TextMesh BestTxt;
	public TextMesh NowTxt;
	public TextMesh GoodTxt;

	public HUD hudScript;
	public MeterHints mh;
	PlayerAutoMove aPlayer;
	float bestScore;
	int action;

	// 1:評価
	int bRate;
	/// <summary>
	/// Counts qualifying exits to the menu. Start reads -1 when nothing is stored, so the first
	/// increment gives 0.
	/// </summary>
	int RateCount;

	// Use this for initialization
	void Start () 
	{
		// DeadClip.enabled doubles as a one-shot flag, so the death branch in Update runs only
		// once.
		DeadClip.enabled=false;
		TitleObj.SetActive(false);
		AgainObj.SetActive(false);
		MenuObj.SetActive(false);
		SubmitObj.SetActive(false);
		CurScoreObj.SetActive(false);
		BestScoreObj.SetActive(false);
		NowTxt.gameObject.SetActive(true);
		ArmObj.SetActive(true);
		PauseButObj.SetActive(true);
		PauseObj.SetActive(false);
		RateObj.SetActive(false);

		Vector3 screenPos=camera.WorldToScreenPoint(PauseButObj.transform.position);
		// Places the button 45 pixels from the right edge, scaled by height relative to 600. For
		// example, at height 1200 the offset is 90 pixels, while y and depth are kept.
		Vector3 edgePos=new Vector3(Screen.width-45.0f*(Screen.height/600.0f),screenPos.y,screenPos.z);
		PauseButObj.transform.position=camera.ScreenToWorldPoint(edgePos);

		bRate=PlayerPrefs.GetInt("ZombieFrestRate",0);
		RateCount=PlayerPrefs.GetInt("ZombieFrestRateCount",-1);
		aPlayer=(PlayerAutoMove)FindObjectOfType(typeof(PlayerAutoMove));
		bestScore= PlayerPrefs.GetInt ("highscore");
		Invoke("PlayChai",10.0f);
		gamead ga=(gamead)GetComponent(typeof(gamead));
		ga.FreeFullAd();
	}
	void DisableOverUI()
	{
		TitleObj.SetActive(false);
		AgainObj.SetActive(false);
		MenuObj.SetActive(false);
		SubmitObj.SetActive(false);
		CurScoreObj.SetActive(false);
		BestScoreObj.SetActive(false);
		PauseButObj.SetActive(false);
		PauseObj.SetActive(false);
		NowTxt.gameObject.SetActive(false);
	}
	/// <summary>
	/// Matches the first half of DealOver but makes no ad calls. It is used after the player
	/// accepts the rate prompt.
	/// </summary>
	void DisplayOverUI()
	{
		TitleObj.SetActive(true);
		AgainObj.SetActive(true);
		MenuObj.SetActive(true);
		CurScoreObj.SetActive(true);
		BestScoreObj.SetActive(true);
		PauseButObj.SetActive(false);
		PauseObj.SetActive(false);
		RateObj.SetActive(false);
		NowTxt.gameObject.SetActive(false);
		if(bestScore<hudScript.gameScore)
		{
			bestScore=hudScript.gameScore;
			PlayerPrefs.SetInt ("highscore", hudScript.gameScore);
		}
		CurTxt.text=hudScript.gameScore+"  METERS";
		BestTxt.text="BEST:  "+bestScore+"  METERS";
	}
	public void DealYesRate()
	{
		DisplayOverUI();
		bRate=1;
		PlayerPrefs.SetInt("ZombieFrestRate",bRate);
		gamead ga=(gamead)GetComponent(typeof(gamead));
		ga.CallRate();
	}

	public void dealovermenu()
	{
		// Only unrated players with at least 80 meters are counted. Counts -1→0, 3→4 and so on
		// pass the modulo test, so the prompt appears on the 1st, 5th, 9th… qualifying exit.
		if(bRate==0&&hudScript.gameScore>=80)
		{
			RateCount++;
			PlayerPrefs.SetInt("ZombieFrestRateCount",RateCount);
			if(RateCount%4==0)
			{
				DisableOverUI();
				RateObj.SetActive(true);
			}
			else
			{
				Application.LoadLevel("new_mainmenu");
			}
		}
		else
		{
			Application.LoadLevel("new_mainmenu");
		}
	}
	public void dealpause()
	{
		// A zero time scale stops Time.deltaTime, which freezes HUD scoring until dealresume
		// restores 1.
		Time.timeScale=0.0f;
		AudioListener.pause=true;
		PauseButObj.SetActive(false);
		PauseObj.SetActive(true);
		gamead ga=(gamead)GetComponent(typeof(gamead));
		ga.CallAdDisplay(3);
	}
	public void dealresume()
	{
		Time.timeScale=1.0f;
		AudioListener.pause=false;
		PauseObj.SetActive(false);
		PauseButObj.SetActive(true);
		gamead ga=(gamead)GetComponent(typeof(gamead));
		ga.CallAdDisplay(1);
	}
	public void dealmenu()
	{
		action=1;
		dealresume();
		// SendMessage reaches every component on this object, including this one's ToMain, which
		// loads the main menu.
		gameObject.SendMessage("ToMain");

	}

	public void ToMain()
	{
		Application.LoadLevel("new_mainmenu");
		
	}

	void DealOver()
	{
		TitleObj.SetActive(true);
		AgainObj.SetActive(true);
		MenuObj.SetActive(true);
		CurScoreObj.SetActive(true);
		BestScoreObj.SetActive(true);
		PauseButObj.SetActive(false);
		PauseObj.SetActive(false);
		RateObj.SetActive(false);
		NowTxt.gameObject.SetActive(false);
		if(bestScore<hudScript.gameScore)
		{
			bestScore=hudScript.gameScore;
			PlayerPrefs.SetInt ("highscore", hudScript.gameScore);
		}
		CurTxt.text=hudScript.gameScore+"  METERS";
		BestTxt.text="BEST:  "+bestScore+"  METERS";
		gamead ga=(gamead)GetComponent(typeof(gamead));
		ga.CallAdDisplay(3);
		ga.CallCancelShake();
	}

	void Update () 
	{
		NowTxt.text=hudScript.gameScore.ToString()+" meters";
		// Integer division gives completed hundreds, for example 250 → 2. Nothing fires below 100.
		int tscore=hudScript.gameScore/100;
		if(tscore!=0&&tscore!=mh.DisplayCount())
		{
			Debug.Log("Goto zhen="+tscore);
			GoodTxt.text=(tscore*100)+"";
			mh.StartAnimation(hudScript.gameScore);
		}


		if(!aPlayer.isAlive)
		{
			if(ChuaiClip.isPlaying)
			{
				ChuaiClip.Stop();
			}
			if(RunClip.enabled)
			{
				RunClip.Stop();
				RunClip.enabled=false;
			}
			if(!DeadClip.enabled)
			{
				DeadClip.enabled=true;
				DeadClip.Play();
				BloodObj.SetActive(true);
				ArmObj.SetActive(false);
				PauseButObj.SetActive(false);
				PauseObj.SetActive(false);
				Invoke("DealOver",2.0f);
				gamead ga=(gamead)GetComponent(typeof(gamead));
				ga.CallShake(1000);
			}
		}
	}
	public void SubmitDis()
	{


		// Submits the larger of the stored best and the current score.
		int textScore = Mathf.FloorToInt (bestScore);
		
		if (bestScore < hudScript.gameScore) {
			textScore = hudScript.gameScore;
	}
		gamead ga=(gamead)GetComponent(typeof(gamead));
		ga.SubmitScore(textScore);
}

	void PlayChai()
	{
		// Rechecks every 18 seconds, starting 10 seconds after Start. Random.Range(0,2) returns 0
		// or 1, giving a half chance to play each time.
		if(aPlayer.isAlive)
		{
			if(Random.Range(0,2)==1)
			{
				ChuaiClip.Play();
			}
			Invoke("PlayChai",18.0f);
		}
		else
		{
			ChuaiClip.Stop();
		}
	}
}
