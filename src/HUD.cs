/*
 * Builds the run score at scoreAdd (5) points per second while the player is alive. The total is
 * kept in tempScore and its floor in gameScore, so 10 seconds gives 50.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
[AddComponentMenu("Welsalin/Zombie Run Game-Kit/HUD")]
public class HUD : MonoBehaviour
{
	PlayerAutoMove aPlayer;
	Transform player;
	
	float bestScore;
	
	public int gameScore=0;
	public float tempScore=0;
	
	int scoreMultiplier = 1;
	int scoreAdd = 5;
	float timePerScore = 0.5f;


	void Start () 
	{
		aPlayer=(PlayerAutoMove)FindObjectOfType(typeof(PlayerAutoMove));
		player=aPlayer.transform;
		bestScore=PlayerPrefs.GetInt ("highscore");
	}
	
	void Update () 
	{
		if(aPlayer.isAlive)
		{
			tempScore+= scoreAdd*Time.deltaTime;
			gameScore=Mathf.FloorToInt(tempScore);
		}
	}
}
