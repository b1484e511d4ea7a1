/*
 * Shows a rotating ad picture on this object's renderer, using the ad list held by the ManageAd
 * component on the object named "ManageAd". Setup runs in Start, or in Update through InitAd if
 * that object appears later. It shows one ad and downloads the next one's picture in a coroutine.
 * When the display time is up and that download has finished, Update swaps the picture in and
 * starts the next download. Taps are raycast through "UiCamera" against layer 8. A press enlarges
 * the sprite, and a release on it opens the URL of the ad being shown.
 */
using UnityEngine;
using System.Collections;

public class AdClick : MonoBehaviour 
{
	private int AdIndex=-1;
	private RaycastHit hitt = new RaycastHit();
	private ManageAd mad;
	private float LongTime=20.0f;
	float StartTime;
	int NextIndex;
	/// <summary>
	/// Gates the swap in Update. DownloadPic sets it true when it finishes (success, error, cached
	/// or no URL), and it is set false whenever a new download starts.
	/// </summary>
	bool bComplete=false;
	
	void Start () 
	{
		GameObject ManAd=GameObject.Find("ManageAd");
		if(ManAd!=null)
		{
			mad=(ManageAd)ManAd.GetComponent(typeof(ManageAd));
			if(mad.globladis)
			{
				if(mad.AdList.Count>0)
				{
					// Backdates the timer so the first swap comes after about 5 seconds instead of
					// 20. For example, at fixedTime 100, StartTime becomes 85, and the swap test
					// 85+20 < t passes once t exceeds 105.
					StartTime=Time.fixedTime-LongTime+5.0f;
					AdIndex=mad.GetExistDisplay();
					renderer.material.mainTexture=mad.AdList[AdIndex].localtex;
					NextIndex=mad.GetNextAd();
					bComplete=false;
					StartCoroutine(DownloadPic(NextIndex));
				}
				else
				{
					gameObject.SetActive(false);
				}
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Same setup as Start, for an object found later by Update. It must run before anything reads
	/// mad.
	/// </summary>
	void InitAd(GameObject ManAd)
	{
		mad=(ManageAd)ManAd.GetComponent(typeof(ManageAd));
		if(mad.globladis)
		{
			if(mad.AdList.Count>0)
			{
				StartTime=Time.fixedTime-LongTime+5.0f;
				AdIndex=mad.GetExistDisplay();
				renderer.material.mainTexture=mad.AdList[AdIndex].localtex;
				NextIndex=mad.GetNextAd();
				bComplete=false;
				StartCoroutine(DownloadPic(NextIndex));
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	IEnumerator DownloadPic(int index) 
	{
		// With an empty picture URL, the ad's local texture stands in as its downloaded texture,
		// so the ad can still be shown.
		if(mad.AdList[index].picurl.Length>0)
		{
			// A texture already fetched is reused without downloading again.
			if(mad.AdList[index].adtex==null)
			{
				Debug.Log("Begin Download"+mad.AdList[index].name);
				WWW www= new WWW(mad.AdList[index].picurl);
				yield return www;
        
				if (www.error!=null) // usally timout :remote host not found (no net avaliable or 404 )  
				{
					// Marked complete even on error, leaving adtex null, so Update skips this ad
					// and moves on to another.
					bComplete=true;
					mad.AdList[index].adtex=null;
					Debug.Log("End Download Error:"+mad.AdList[index].name);
				}
				else
				{   
					if (www.isDone)
					{
						bComplete=true;
						mad.AdList[index].adtex=www.texture;
						Debug.Log("End Download OK:"+mad.AdList[index].name);
					}
				}
			}
			else
			{
				bComplete=true;
			}
		}
		else
		{
			mad.AdList[index].adtex=mad.AdList[index].localtex;
			bComplete=true;
		}
		yield return null;
	}

	void Update () 
	{
		if(mad==null)
		{
			GameObject ManAd=GameObject.Find("ManageAd");
			if(ManAd!=null)
			{
				InitAd(ManAd);
			}
		}
		if(mad==null) return;
		if(mad.globladis)
		{
			if((StartTime+LongTime)<Time.fixedTime&&bComplete)
			{
				// If the picture failed, StartTime is not reset. The timer stays expired, so the
				// following ad is tried as soon as its download completes.
				if(mad.AdList[NextIndex].adtex!=null)
				{
					renderer.material.mainTexture=mad.AdList[NextIndex].adtex;
					AdIndex=NextIndex;
					StartTime=Time.fixedTime;
				}
				NextIndex=mad.GetNextAd();
				bComplete=false;
				StartCoroutine(DownloadPic(NextIndex));
			}
		}
		if(Input.GetMouseButtonDown(0))
		{
			Camera CamUI=(Camera)GameObject.Find("UiCamera").GetComponent(typeof(Camera));
			if(CamUI!=null)
			{
				Ray ray=CamUI.ScreenPointToRay(Input.mousePosition);
				// Only colliders on layer 8 can be hit.
				Physics.Raycast ( ray, out hitt, Mathf.Infinity,1<<8);
				if(null != hitt.transform && hitt.transform.gameObject== gameObject)
				{
					exSprite es=(exSprite)GetComponent(typeof(exSprite));
					// Pressing on this object scales the sprite up to 1.1, and pressing elsewhere
					// restores 1.0.
					if(es.scale.x<1.1f)
					{
						es.scale=new Vector2(1.1f,1.1f);
					}
				}
				else
				{
					exSprite es=(exSprite)GetComponent(typeof(exSprite));
					if(es.scale.x>1.0f)
					{
						es.scale=new Vector2(1.0f,1.0f);
					}
				}
			}
		}
		else if(Input.GetMouseButtonUp(0))
		{
			Camera CamUI=(Camera)GameObject.Find("UiCamera").GetComponent(typeof(Camera));
			if(CamUI!=null)
			{
				Ray ray=CamUI.ScreenPointToRay(Input.mousePosition);
				Physics.Raycast ( ray, out hitt, Mathf.Infinity,1<<8);
				if(null != hitt.transform && hitt.transform.gameObject== gameObject)
				{
					// Opens the link of the ad currently displayed, which may differ from the one
					// being downloaded.
					Application.OpenURL(mad.AdList[AdIndex].adurl);
				}
				else
				{
					exSprite es=(exSprite)GetComponent(typeof(exSprite));
					if(es.scale.x>1.0f)
					{
						es.scale=new Vector2(1.0f,1.0f);
					}
				}
			}
		}
	}
}
