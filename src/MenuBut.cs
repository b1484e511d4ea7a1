/*
 * Handles clicks on a sprite button through a layer-8 raycast from the object named UiCamera. On
 * press over this object, it records the object's name in clickname, plays ButtonSound and
 * switches to the downName sprite. A press elsewhere switches back to upName. On release over the
 * same object it restores upName and dispatches on substrings of the object's name to scene loads
 * or to methods on the gamead and GameOver components of UiCamera. The dispatch only runs if
 * clickname still matches, which requires the press to have landed on this button.
 */
using UnityEngine;

public class MenuBut : MonoBehaviour {

	/// <summary>
	/// Sprite names in the atlas. An empty name turns that swap off.
	/// </summary>
	public string downName = string.Empty;
	public string upName = string.Empty;
	public string clickname = string.Empty;
	/// <summary>
	/// Shared by both raycasts. On a miss its transform is null, which the checks below rely on.
	/// </summary>
	RaycastHit hitt = new RaycastHit();
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			Camera uiCamera = (Camera)GameObject.Find("UiCamera").GetComponent(typeof(Camera));
			if(uiCamera != null)
			{
				Ray ray = uiCamera.ScreenPointToRay(Input.mousePosition);			
				// Only colliders on layer 8 are hit, and only the nearest one counts, so a layer-8
				// collider in front takes the click.
				Physics.Raycast(ray, out hitt, Mathf.Infinity, 1 << 8);
				if(null != hitt.transform && hitt.transform.gameObject == this.gameObject)
				{
					clickname = hitt.transform.gameObject.name;
					
					GameObject ButtonSound = GameObject.Find("ButtonSound");
					ButtonSound.audio.Play();

					exSprite sprite = (exSprite)this.GetComponent(typeof(exSprite));
					if(downName.Length>0)
					{
						int isp = sprite.atlas.GetIndexByName(downName);
						// Resets the sprite only when the index actually changes.
						if(isp != sprite.index)
						{
							sprite.SetSprite(sprite.atlas,isp);
						}
					}				
				}
				else
				{
					exSprite sprite = (exSprite)this.GetComponent(typeof(exSprite));
					if(upName.Length>0)
					{
						int isp = sprite.atlas.GetIndexByName(upName);
						if(isp != sprite.index)
						{
							sprite.SetSprite(sprite.atlas,isp);
						}
					}
				}				
			}

		}
		else if(Input.GetMouseButtonUp(0))
		{
			Camera uiCamera = (Camera)GameObject.Find("UiCamera").GetComponent(typeof(Camera));
			if(uiCamera != null)
			{
				Ray ray = uiCamera.ScreenPointToRay(Input.mousePosition);			
				Physics.Raycast(ray, out hitt, Mathf.Infinity, 1 << 8);
				if(null != hitt.transform && hitt.transform.gameObject == this.gameObject)
				{
					exSprite sprite = (exSprite)this.GetComponent(typeof(exSprite));
					if(upName.Length>0)
					{
						int isp = sprite.atlas.GetIndexByName(upName);
						if(isp != sprite.index)
						{
							sprite.SetSprite(sprite.atlas,isp);
						}
					}
					
					// A release over this button without an earlier press on it only restores the
					// up sprite.
					if(clickname != hitt.transform.gameObject.name )
					{
						return;
					}

					// The tests are substring matches tried in order, and the first match wins.
					// "PauseMenuBut" contains "MenuBut", so the MenuBut branch below excludes it
					// explicitly.
					if(hitt.transform.gameObject.name.IndexOf("MoreBut")>=0)
					{	
						gamead gameAd = (gamead)GameObject.Find("UiCamera").GetComponent(typeof(gamead));
						gameAd.CallMoreActivity();
					}
					else if(hitt.transform.gameObject.name.IndexOf("PlayBut")>=0)
					{	
						Application.LoadLevel("new_level");
					}
					else if(hitt.transform.gameObject.name.IndexOf("AgainBut")>=0)
					{
						Application.LoadLevel("new_level");
					}
					else if(hitt.transform.gameObject.name.IndexOf("MenuBut")>=0 && hitt.transform.gameObject.name.IndexOf("PauseMenuBut")<0)
					{
						GameOver gameOver = (GameOver)GameObject.Find("UiCamera").GetComponent(typeof(GameOver));
						gameOver.dealovermenu();
					}
					else if(hitt.transform.gameObject.name.IndexOf("copyright")>=0)
					{					
						// Opens an external page in the system browser.
						Application.OpenURL("https://www.valteto.example/from_moregame.php?id=air_attack");
					}
					else if(hitt.transform.gameObject.name.IndexOf("PauseBut")>=0)
					{
						GameOver gameOver = (GameOver)GameObject.Find("UiCamera").GetComponent(typeof(GameOver));
						gameOver.dealpause();
					}
					else if(hitt.transform.gameObject.name.IndexOf("ResumeBut")>=0)
					{
						GameOver gameOver = (GameOver)GameObject.Find("UiCamera").GetComponent(typeof(GameOver));
						gameOver.dealresume();
					}
					else if(hitt.transform.gameObject.name.IndexOf("PauseMenuBut")>=0)
					{
						GameOver gameOver = (GameOver)GameObject.Find("UiCamera").GetComponent(typeof(GameOver));
						gameOver.dealmenu();
					}
					else if(hitt.transform.gameObject.name.IndexOf("SubmitBut")>=0)
					{
						GameOver gameOver = (GameOver)GameObject.Find("UiCamera").GetComponent(typeof(GameOver));
						gameOver.SubmitDis();
					}
					else if(hitt.transform.gameObject.name.IndexOf("LeaderBut")>=0)
					{	
						gamead gameAd = (gamead)GameObject.Find("UiCamera").GetComponent(typeof(gamead));
						gameAd.DisplayLeader();
					}
					else if(hitt.transform.gameObject.name.IndexOf("ShareBut")>=0)
					{	
						gamead gameAd = (gamead)GameObject.Find("UiCamera").GetComponent(typeof(gamead));
						gameAd.CallShareApp();
					}
					else if(hitt.transform.gameObject.name.IndexOf("NoRateBut")>=0)
					{
						Application.LoadLevel("new_mainmenu");
					}
					else if(hitt.transform.gameObject.name.IndexOf("YesRateBut")>=0)
					{
						GameOver gameOver = (GameOver)GameObject.Find("UiCamera").GetComponent(typeof(GameOver));
						gameOver.DealYesRate();
					}
				}
				else
				{
					exSprite sprite = (exSprite)this.GetComponent(typeof(exSprite));
					if(upName.Length>0)
					{
						int isp = sprite.atlas.GetIndexByName(upName);
						if(isp != sprite.index)
						{
							sprite.SetSprite(sprite.atlas,isp);
						}
					}
				}				
			}
		}
	}
}
