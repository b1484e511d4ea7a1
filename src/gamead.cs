/*
 * Forwards ad, vibration, rating, sharing and leaderboard requests to a PlayMy component on a
 * scene object found by name, looking it up lazily and caching it. When posad is positive, Start
 * shows the ad at that slot, and if the component is missing, display retries every second until
 * it appears. Other calls are silently dropped while it is missing, and the ad is closed when this
 * object is destroyed.
 */
using UnityEngine;

public class gamead : MonoBehaviour
{
	PlayMy pm;

	public int posad=1;
	void Start ()
	{
		pm = null;
		if(posad>0) CallAdDisplay(posad);
	}

	bool GetAd()
	{
		if(pm == null)
		{
			GameObject o = GameObject.Find ("GooglePlayAd");
			if(o) 
			{
				pm = (PlayMy) o.GetComponent(typeof(PlayMy));
				if(pm) return true;
			}
		}
		else return true;
		return false;
	}

	void PCallAd()
	{
		if(GetAd())
		{
			pm.PlayAd (posad);
		}
		else
		{
			Invoke("PCallAd",1);
		}
	}
	public void CallAdDisplay(int pos)
	{
		posad = pos;
		PCallAd();
	}

	public void CallAdClose()
	{
		if(GetAd())pm.CloseAd();
	}

	public void CallShake(int repeat)
	{
		if(GetAd())pm.VibratorPhone(repeat);
	}

	public void CallCancelShake()
	{
	}

	public void CallRate()
	{
		if(GetAd())pm.RateGame();
	}

	public void CallMoreActivity()
	{
		if(GetAd())pm.MoreGame();
	}

	public void CallAdSplash()
	{
		if(GetAd())pm.ExitApp();
	}
	
	public void CallGameAd()
	{
	}

	public void DisplayFullAd()
	{
		if(GetAd())pm.CallFullAd();
	}

	public void FreeFullAd()
	{
		if(GetAd())pm.CallFreeFullAd();	
	}

	public void CallShareApp()
	{
		if(GetAd())pm.ShareGame("I enjoy this game 'Zombie Forest Survival',");
	}

	public void DisplayLeader()
	{
		if(GetAd())pm.CallLeader();
	}

	public void SubmitScore(int score)
	{
		if(GetAd())pm.SubmitScore(score);
	}

	void OnDestroy()
	{
		CallAdClose();
	}
}
