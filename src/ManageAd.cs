/*
 * Keeps a list of cross-promotion ad entries and picks which one to show. Awake seeds the list
 * from DestArray and the LocalTex slots. Start keeps the object across scenes and runs ParseXml,
 * which downloads a tagged text, sets globladis, then updates, appends or hides entries. The Get*
 * pickers draw random indices from that list and record the choice in DisplayIndex, so their
 * results depend on the last pick and on what parsing has hidden.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ManageAd : MonoBehaviour {

	/// <summary>
	/// One ad entry. ParseXml can replace its urls or clear bDisplay, and the pickers skip entries
	/// whose bDisplay is false.
	/// </summary>
	public class AdData
	{
		public string name;
		public string picurl;
		public string adurl;
		public Texture2D adtex; // it is null when initing
		public Texture2D localtex;
		public bool bDisplay;
	};

	private int AdIndex = -1; 
	private string srcid = "Zombie_Forest";
	private string[] DestArray = new string[] { "bomb_expert","feed_me","unblock_car","tomb_jewels","all","light_up",
		"3d_bowling","darts_man","bmx_monkey"};
	/// <summary>
	/// Read in parallel with DestArray: Awake takes LocalTex[i] for each name, so this needs at
	/// least as many slots as DestArray has names.
	/// </summary>
	public Texture2D[] LocalTex = new Texture2D[9];
	private string LocalDestUrl = "http://www.allavel.example/unity/from_gamead.php?";
	public List<AdData> AdList = new List<AdData>();
	public string xmlstr = string.Empty;
	public bool globladis = true;
	
	/// <summary>
	/// Stays -1 until a picker runs, so GetNextAd and GetDisplay can return -1 if nothing qualifies
	/// on the first call.
	/// </summary>
	private int DisplayIndex = -1;

	// Use this for initialization
	void Awake () {
		for(int i=0;i<DestArray.Length;++i)
		{
			AdData ad = new AdData();
			ad.name = DestArray[i];
			ad.picurl = string.Empty;
			// The destination is the fixed base plus a query naming this game and the target, so
			// the second entry gets destid=feed_me.
			ad.adurl = LocalDestUrl+"srcid="+srcid+"&destid="+ad.name;
			ad.localtex = LocalTex[i];
			ad.adtex = null;
			ad.bDisplay = true;

			AdList.Add(ad);
		}
	}

	void Start () {
		// Keeps the list and the parsed flags alive across scene loads.
		DontDestroyOnLoad(this);
		globladis = true;
		StartCoroutine(ParseXml());
	}

	// Update is called once per frame
	void Update () {

	}
	
	public int GetNextAd()
	{
		// With no other ad to show, the one chosen last stays.
		if(!AdList.Exists(ad => AdList.IndexOf(ad) != DisplayIndex && ad.bDisplay && ad.name != srcid))
		{
			return DisplayIndex;
		}
		// Draws again until an index passes the same test as the Exists check above, which
		// guarantees at least one does, so the loop ends.
		while(true)
		{
			int rank = Random.Range(0,AdList.Count);
			if(rank != DisplayIndex && AdList[rank].bDisplay && AdList[rank].name != srcid )
			{
				DisplayIndex = rank;
				return rank;
			}
		}
	}
	
	/// <summary>
	/// Ignores bDisplay and draws only from the first DestArray.Length slots, so entries appended
	/// by ParseXml are never returned here.
	/// </summary>
	public int GetExistDisplay()
	{
		while(true)
		{
			int rank = Random.Range(0,DestArray.Length);
			if(AdList[rank].name != srcid )
			{	
				DisplayIndex = rank;
				break;
			}
		}
		
		return DisplayIndex;
	}
	
	/// <summary>
	/// Only bDisplay counts here. DisplayIndex is overwritten on every draw, and it is left
	/// unchanged when no entry is displayable.
	/// </summary>
	public int GetDisplay()
	{
		if(!AdList.Exists(ad => ad.bDisplay))
		{
			return DisplayIndex;
		}
		while(true)
		{
			DisplayIndex = Random.Range(0,AdList.Count);
			if(AdList[DisplayIndex].bDisplay)
			{
				return DisplayIndex;
			}
		}
	}
	
	/// <summary>
	/// Linear search for the first exact name match. It returns null if nothing matches, which
	/// ParseXml uses to choose between appending and updating.
	/// </summary>
	AdData FindAd(string name)
	{
		for(int i=0;i<AdList.Count;++i)
		{
			if(AdList[i].name == name )
			{
				return AdList[i];
			}
		}
		return null;
	}
	
	IEnumerator ParseXml()
	{
		WWW www = new WWW("http://gamead.allavel.example/web_ad/ad.xml");
		
		// wait until the download is done
		yield return www;
		
		// On a download error it waits one frame and then ends without touching the list or
		// globladis.
		if (www.error != null)
		{
			yield return null;
		}
		else
		{
			if(www.isDone)
			{
				xmlstr = www.text;
				if(xmlstr.Length <= 0)
				{
					yield break;
				}
				
				int posstart=0,pos1=0,pos2=0;
				string glurl = string.Empty;
				
				// Text without the closing root tag is dropped before any flag or entry changes.
				int posend = xmlstr.IndexOf("</allavel>",posstart);
				if(posend < 0)
				{
					yield break;
				}
				
				posstart = 0;
				// The global url and display tags are taken from their first occurrences anywhere
				// in the text.
				pos1 = xmlstr.IndexOf("<adurl>",posstart);
				pos2 = xmlstr.IndexOf("</adurl>",posstart);
				glurl = xmlstr.Substring(pos1+"<adurl>".Length , pos2-pos1-"<adurl>".Length);
				glurl = glurl.Trim();
				
				pos1 = xmlstr.IndexOf("<display>",posstart);
				pos2 = xmlstr.IndexOf("</display>",posstart);
				string globalDisplay = xmlstr.Substring(pos1+"<display>".Length , pos2-pos1-"<display>".Length);
				globalDisplay = globalDisplay.Trim();
				
				// Any display text containing "false" turns the global flag off. Parsing of
				// entries still continues after one frame.
				if(globalDisplay.IndexOf("false")>=0)
				{
					globladis = false;
					yield return null;
				}
				else
				{
					globladis = true;
				}
				
				while(true)
				{
					// Each pass jumps to the next block, and its fields are looked up from that
					// block's start onward.
					posstart = xmlstr.IndexOf("<gamead>",posstart);
					if(posstart < 0)
					{
						break;
					}
					
					pos1 = xmlstr.IndexOf("<display>",posstart);
					pos2 = xmlstr.IndexOf("</display>",posstart);
					string display = xmlstr.Substring(pos1+"<display>".Length , pos2-pos1-"<display>".Length);
					
					display = display.Trim();
					
					// Only the exact trimmed text "true" counts as shown. Any other value hides an
					// entry already in the list.
					if(display == "true")
					{
						pos1 = xmlstr.IndexOf("<name>",posstart);
						pos2 = xmlstr.IndexOf("</name>",posstart);
						string namestr = xmlstr.Substring(pos1+"<name>".Length , pos2-pos1-"<name>".Length);					
						namestr = namestr.Trim();
						
						// Skips this game's own entry. Advancing by one makes the next search find
						// the following block.
						if(namestr == srcid )
						{
							++posstart;
							continue;
						}

						pos1 = xmlstr.IndexOf("<picurl>",posstart);
						pos2 = xmlstr.IndexOf("</picurl>",posstart);
						string picurl = xmlstr.Substring(pos1+"<picurl>".Length , pos2-pos1-"<picurl>".Length);
						picurl = picurl.Trim();
						
						pos1 = xmlstr.IndexOf("<desturl>",posstart);
						pos2 = xmlstr.IndexOf("</desturl>",posstart);
						string urlstr = xmlstr.Substring(pos1+"<desturl>".Length , pos2-pos1-"<desturl>".Length);
						urlstr = urlstr.Trim();
						
						// An empty desturl falls back to the global url: with glurl "g" and name
						// "feed_me" this gives "g?srcid=Zombie_Forest&destid=feed_me".
						if(urlstr.Length == 0)
						{
							urlstr = glurl+"?srcid="+srcid+"&destid="+namestr;
						}
						
						// An update keeps the entry's bDisplay and localtex, and only replaces its
						// urls and clears adtex.
						AdData ad = FindAd(namestr);
						if(ad==null)
						{
							ad = new AdData();
							ad.name = namestr;
							ad.picurl = picurl;
							ad.adurl = urlstr;
							ad.localtex = null;
							ad.adtex = null;
							ad.bDisplay = true;
							
							AdList.Add(ad);
						}
						else
						{
							ad.adurl = urlstr;
							ad.adtex = null;
							ad.picurl = picurl;
						}
					}
					else
					{
						pos1 = xmlstr.IndexOf("<name>",posstart);
						pos2 = xmlstr.IndexOf("</name>",posstart);
						string namestr = xmlstr.Substring(pos1+"<name>".Length , pos2-pos1-"<name>".Length);					
						namestr = namestr.Trim();
						
						// Hidden names that are not already in the list are ignored rather than
						// added.
						AdData ad = FindAd(namestr);
						if(ad!=null)
						{
							ad.bDisplay = false;
						}
					}
					posstart++;
				}
			}
		}
		yield return null;
	}
}
