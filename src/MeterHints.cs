/*
 * Plays a hint for a distance value. StartAnimation stores the value, plays GoodAs and starts a
 * chain of iTween steps linked by oncomplete callbacks: drop by 320, grow to 1.6, hold 0.5 s and
 * shrink back to 1, then rise by 320.
 */
using UnityEngine;

public class MeterHints : MonoBehaviour {

	private int displaydis = 1;
	public AudioSource GoodAs;
	// Use this for initialization
	void Start () {
		displaydis = 1;
	}
	
	public int DisplayCount()
	{
		// Integer division, so 1250 gives 12, and the initial value of 1 gives 0.
		return (displaydis/100);
	}
	
	public void StartAnimation(int dis)
	{
		displaydis = dis;
		
		GoodAs.Play();
		
		// The oncomplete values name methods of this object as strings, so renaming one of them
		// breaks the chain.
		iTween.MoveAdd(this.gameObject, iTween.Hash(
			"amount", new Vector3(0,-320,0),
			"time", 0.5f,
			"easetype",iTween.EaseType.easeOutBounce,
			"oncompletetarget", this.gameObject,
			"oncomplete","MoveOver"));
	}
	
	public void MoveOver()
	{
		iTween.ScaleTo(this.gameObject, iTween.Hash(
			"scale", new Vector3(1.6f,1.6f,1.6f),
			"time", 0.5f,
			"easetype",iTween.EaseType.easeOutBounce,
			"oncompletetarget", this.gameObject,
			"oncomplete","FangScaleOver"));
	}
	
	public void FangScaleOver()
	{
		iTween.ScaleTo(this.gameObject, iTween.Hash(
			"scale", new Vector3(1,1,1),
			"time", 0.5f,
			"easetype",iTween.EaseType.easeInBounce,
			"delay",0.5f,
			"oncompletetarget", this.gameObject,
			"oncomplete","SuoScaleOver"));
	}
	
	public void SuoScaleOver()
	{
		iTween.MoveAdd(this.gameObject, iTween.Hash(
			"amount", new Vector3(0,320,0),
			"time", 0.5f,
			"easetype",iTween.EaseType.easeOutBounce));
	}

	// Update is called once per frame
	void Update () {

	}
}
