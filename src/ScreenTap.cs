/*
 * Turns screen input into player moves. A press in the left half starts the player's MoveLeft
 * coroutine, and any other press starts MoveRight. Escape loads the main menu scene.
 */
using UnityEngine;

[AddComponentMenu("Welsalin/Zombie Run Game-Kit/Screen Tap")]

public class ScreenTap : MonoBehaviour {

public Transform myCamera;
public Transform player;
	
// Use this for initialization
void Start () {
}

void getScreenTouch()
{
	if(Input.GetMouseButtonDown(0))
	{
		// Integer half-width, so at 801 wide, x 400 goes left.
		if(Input.mousePosition.x < Screen.width/2)
		{
			player.GetComponent<PlayerAutoMove>().StartCoroutine("MoveLeft");
		}
		else
		{
			player.GetComponent<PlayerAutoMove>().StartCoroutine("MoveRight");
		}
	}
	
	if (Input.GetKeyDown(KeyCode.Escape)) { 
		Application.LoadLevel("new_mainmenu");
	}
}

// Update is called once per frame
void Update () {
	getScreenTouch();
}
}
