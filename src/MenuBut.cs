using UnityEngine;

public class MenuBut : MonoBehaviour {

	public string downName = string.Empty;
	public string upName = string.Empty;
	public string clickname = string.Empty;
	RaycastHit hitt = new RaycastHit();
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			Camera cc = (Camera)GameObject.Find("UiCamera").GetComponent(typeof(Camera));
			if(cc != null)
			{
				Ray ray = cc.ScreenPointToRay(Input.mousePosition);			
				Physics.Raycast(ray, out hitt, Mathf.Infinity, 1 << 8);
				if(null != hitt.transform && hitt.transform.gameObject == this.gameObject)
				{
					clickname = hitt.transform.gameObject.name;
					
					GameObject ButtonSound = GameObject.Find("ButtonSound");
					ButtonSound.audio.Play();

					exSprite temp3 = (exSprite)this.GetComponent(typeof(exSprite));
					if(downName.Length>0)
					{
						int isp = temp3.atlas.GetIndexByName(downName);
						if(isp != temp3.index)
						{
							temp3.SetSprite(temp3.atlas,isp);
						}
					}				
				}
				else
				{
					exSprite temp3 = (exSprite)this.GetComponent(typeof(exSprite));
					if(upName.Length>0)
					{
						int isp = temp3.atlas.GetIndexByName(upName);
						if(isp != temp3.index)
						{
							temp3.SetSprite(temp3.atlas,isp);
						}
					}
				}				
			}

		}
		else if(Input.GetMouseButtonUp(0))
		{
			Camera cc = (Camera)GameObject.Find("UiCamera").GetComponent(typeof(Camera));
			if(cc != null)
			{
				Ray ray = cc.ScreenPointToRay(Input.mousePosition);			
				Physics.Raycast(ray, out hitt, Mathf.Infinity, 1 << 8);
				if(null != hitt.transform && hitt.transform.gameObject == this.gameObject)
				{
					exSprite temp3 = (exSprite)this.GetComponent(typeof(exSprite));
					if(upName.Length>0)
					{
						int isp = temp3.atlas.GetIndexByName(upName);
						if(isp != temp3.index)
						{
							temp3.SetSprite(temp3.atlas,isp);
						}
					}
					
					if(clickname != hitt.transform.gameObject.name )
					{
						return;
					}

					if(hitt.transform.gameObject.name.IndexOf("MoreBut")>=0)
					{	
						gamead cc1 = (gamead)GameObject.Find("UiCamera").GetComponent(typeof(gamead));
						cc1.CallMoreActivity();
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
						GameObject temp1 = GameObject.Find("UiCamera");
						GameOver temp2 = (GameOver)temp1.GetComponent(typeof(GameOver));
						temp2.dealovermenu();
					}
					else if(hitt.transform.gameObject.name.IndexOf("copyright")>=0)
					{					
						Application.OpenURL("https://www.valteto.example/from_moregame.php?id=air_attack");
					}
					else if(hitt.transform.gameObject.name.IndexOf("PauseBut")>=0)
					{
						GameObject temp1 = GameObject.Find("UiCamera");
						GameOver temp2 = (GameOver)temp1.GetComponent(typeof(GameOver));
						temp2.dealpause();
					}
					else if(hitt.transform.gameObject.name.IndexOf("ResumeBut")>=0)
					{
						GameObject temp1 = GameObject.Find("UiCamera");
						GameOver temp2 = (GameOver)temp1.GetComponent(typeof(GameOver));
						temp2.dealresume();
					}
					else if(hitt.transform.gameObject.name.IndexOf("PauseMenuBut")>=0)
					{
						GameObject temp1 = GameObject.Find("UiCamera");
						GameOver temp2 = (GameOver)temp1.GetComponent(typeof(GameOver));
						temp2.dealmenu();
					}
					else if(hitt.transform.gameObject.name.IndexOf("SubmitBut")>=0)
					{
						GameObject temp1 = GameObject.Find("UiCamera");
						GameOver temp2 = (GameOver)temp1.GetComponent(typeof(GameOver));
						temp2.SubmitDis();
					}
					else if(hitt.transform.gameObject.name.IndexOf("LeaderBut")>=0)
					{	
						gamead cc1 = (gamead)GameObject.Find("UiCamera").GetComponent(typeof(gamead));
						cc1.DisplayLeader();
					}
					else if(hitt.transform.gameObject.name.IndexOf("ShareBut")>=0)
					{	
						gamead cc1 = (gamead)GameObject.Find("UiCamera").GetComponent(typeof(gamead));
						cc1.CallShareApp();
					}
					else if(hitt.transform.gameObject.name.IndexOf("NoRateBut")>=0)
					{
						Application.LoadLevel("new_mainmenu");
					}
					else if(hitt.transform.gameObject.name.IndexOf("YesRateBut")>=0)
					{
						GameObject temp1 = GameObject.Find("UiCamera");
						GameOver temp2 = (GameOver)temp1.GetComponent(typeof(GameOver));
						temp2.DealYesRate();
					}
				}
				else
				{
					exSprite temp3 = (exSprite)this.GetComponent(typeof(exSprite));
					if(upName.Length>0)
					{
						int isp = temp3.atlas.GetIndexByName(upName);
						if(isp != temp3.index)
						{
							temp3.SetSprite(temp3.atlas,isp);
						}
					}
				}				
			}
		}
	}
}
