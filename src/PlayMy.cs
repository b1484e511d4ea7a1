/*
 * Bridges to an Android Java helper through a shared AndroidJavaObject, and to the Unity Social
 * API with Google Play Games for leaderboards. Awake builds the Java object, sets its static
 * configuration, calls init, shows an ad at Pos if it is positive, and starts the interstitial.
 * Most public methods forward one Java call by name.
 */
using UnityEngine;

public class PlayMy : MonoBehaviour {

	/// <summary>
	/// Static, so all instances share the object, and each Awake replaces it.
	/// </summary>
	private static AndroidJavaObject jo;
	private static bool bFullAd;
	private System.Action<bool> mAuthCallback;
	public int Pos;
	
	void Awake(){
		jo = new AndroidJavaObject("com.quatatia.gamead.playads");
		jo.SetStatic("ObjectName",name);
		
		// The static fields are set before init is called.
		SetGameData();
		jo.Call("init");
		
		if(Pos>0)
			PlayAd(Pos);
		
		// The flag ends up true after every Awake, which is what lets CallFreeFullAd make its
		// call.
		bFullAd =false;
		if(!bFullAd){
			CallFullAd();
			bFullAd = true;
		}
	}
	
	void SetGameData()
	{
		jo.SetStatic("GAME_SID","ZombieForest");
		jo.SetStatic("PREFER_KEY","com.quatatia.zRunner");
		jo.SetStatic("PREFERENCE_KEY","com.quatatia.zRunner.key");
		
		jo.SetStatic("AD_PID","YOUR_AD_UNIT_ID");
		
		jo.SetStatic("GAMEAD_ID",3014);
				
		jo.SetStatic("MORE_GAME_URL","market://search?q=pub:\"EvlaVan\"");
		
		jo.SetStatic("GAME_LIST_URL","http://gamead.allavel.example/wbc_game_ad/quatatia/game_list.txt");
		jo.SetStatic("GAME_IMG_URL_HEAD","http://gamead.allavel.example/wbc_game_ad/quatatia/");
		
		jo.SetStatic("GAME_AD_FILE_SHOW","gad_gs");
	}

	// Use this for initialization
	void Start () {
		jo.SetStatic("ObjectName",transform.name);
		
		mAuthCallback = delegate(bool success) {
			if(success)
			{
				Debug.Log("Callback Result="+success);
			}
		};

		// Makes PlayGamesPlatform the active social platform, which the cast in DisplayLeader
		// relies on.
		GooglePlayGames.PlayGamesPlatform.Activate();
		GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
	}
	
	// full screen ad
	public void CallFullAd()
	{
		jo.Call("adInterstitialInit");
	}
	
	public void CallFreeFullAd()
	{
		if(bFullAd)
			jo.Call("adInterstitialFree");
	}
	
	// submit score
	public void CallLeader()
	{
		// Signs in first if needed and then submits the stored highscore. PlayerPrefs.GetInt
		// returns 0 if the key was never saved.
		if(!GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
		{
			Social.localUser.Authenticate((bool success) => {
				if(success==true)
				{				
					int highscore = PlayerPrefs.GetInt ("highscore");
					SubmitScore (highscore);
				}
			});		
		}
		else
		{
			int highscore = PlayerPrefs.GetInt ("highscore");
			SubmitScore (highscore);
		}
	}
	
	//Display Leader board
	void DisplayLeader()
	{
		((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
	}
	
	// submit socre for the google play
	public void SubmitScore(int count)
	{
		// Shows the leaderboard after the report whether it succeeded or not.
		Social.ReportScore(count,"YOUR_LEADERBOARD_ID",(bool success) => {
			DisplayLeader();
		});
	}
	
	public void SubmitLevel(int count)
	{
		// Same sign-in-then-report pattern as CallLeader, for the level board, logging only the
		// outcome.
		if(!GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
		{
			Social.localUser.Authenticate((bool success) => {
				if(success==true)
				{	
					Social.ReportScore(count,"YOUR_LEVEL_LEADERBOARD_ID",(bool lsuccess) => {
						if(lsuccess)
						{
							Debug.Log("Submit Level success");
						}
						else
						{
							Debug.Log("Submit Level fail");
						}
					});
				}
			});		
		}
		else
		{
			Social.ReportScore(count,"YOUR_LEVEL_LEADERBOARD_ID",(bool success) => {
				if(success)
				{
					Debug.Log("Submit Level success");
				}
				else
				{
					Debug.Log("Submit Level fail");
				}
			});
		}
	}
	
	//Vibrate the phone
	public void VibratorPhone(int itime){
		jo.Call("ShakePhone",itime);
	}
	
	//start share activity
	public void ShareGame(string gamename)
	{
		jo.Call("startShareActivity",gamename);
	}

	//Rate the App
	public void RateGame(){
		jo.Call("appStartRateActivity");
	}
	
	//for more game
	public void MoreGame(){
		jo.Call("gaShowMoreGame");
	}
	
	//Exit the App
	public void ExitApp(){
		jo.Call("AdSplash");
	}
	
	// Display Ad
	public void PlayAd(int pos){
		jo.Call("DisplayAd",pos);
	}
	
	// Close Ad
	public void CloseAd(){
		jo.Call("CloseAd");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Quits the application whatever result string it receives.
	/// </summary>
	public void AdFinish(string result){
		Application.Quit();
	}
}
