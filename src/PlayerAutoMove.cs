using UnityEngine;
using System.Collections;

[AddComponentMenu("Welsalin/Zombie Run Game-Kit/Player Auto Forward Mover")]

public class PlayerAutoMove : MonoBehaviour {

private  CharacterMotor motor;

private Vector3 directionVector = Vector3.zero;

public float playerSpeed;

private float maxSideSpeed = 1.0f;
public float sideSpeed;
// Sidesteps still running; only the last one to end stops the side move.
private int sideMoveCount;

[HideInInspector]
public bool isAlive = true;

public float sideMoveTimeInSecond = 0.4f;

private bool bjump;

public gamead gd;

public AudioSource TurnSound;

/// <summary>
/// dojump and canceljump call each other every 0.3 s, starting 1 s after Start. The jump is held
/// for 0.3 s and released for 0.3 s, and the chain stops once isAlive is false.
/// </summary>
void dojump()
{
	if(isAlive)
	{
		bjump=true;
		Invoke("canceljump",0.3f);
	}
}

void canceljump()
{
	if(isAlive)
	{
		bjump=false;
		Invoke("dojump",0.3f);
	}
}

void Start (){
	Invoke("dojump",1.0f);
}
	
void Awake ()
{
	motor = GetComponent<CharacterMotor>();
	
	// Set player speed to 1.0f is it's not assigned
	if (!(playerSpeed > 0))
		playerSpeed = 1.0f;
}

/// <summary>
/// A tap during a move reverses the direction at once. The side move then ends sideMoveTimeInSecond
/// after the last tap.
/// </summary>
public IEnumerator MoveLeft() {
	
	if(isAlive)
	{
		sideSpeed = -maxSideSpeed;
		sideMoveCount++;
		TurnSound.Play();
		yield return new WaitForSeconds(sideMoveTimeInSecond);
		if(--sideMoveCount == 0)
			sideSpeed = 0;
	}
}

public IEnumerator MoveRight() {
	if(isAlive)
	{
		sideSpeed = maxSideSpeed;
		sideMoveCount++;
		TurnSound.Play();
		yield return new WaitForSeconds(sideMoveTimeInSecond);
		if(--sideMoveCount == 0)
			sideSpeed = 0;
	}
}

void Update ()
{
	
	if(isAlive)
		directionVector = new Vector3(sideSpeed , 0, playerSpeed);
	else
	{
		directionVector = new Vector3(0,0,0);
	}
		
	// The length is capped at 1 and then squared. With sideSpeed 1 and playerSpeed 1 the length is
	// about 1.41, capped to 1, giving a unit vector. A playerSpeed of 0.5 alone gives 0.25. A
	// playerSpeed above 1 therefore does not raise the speed.
	if (directionVector != Vector3.zero) {
		// Get the length of the directon vector and then normalize it
		// Dividing by the length is cheaper than normalizing when we already have the length anyway
		float directionLength = directionVector.magnitude;
		directionVector = directionVector / directionLength;
			
		// Make sure the length is no bigger than 1
		directionLength = Mathf.Min(1, directionLength);
			
		// Make the input vector more sensitive towards the extremes and less sensitive in the middle
		// This makes it easier to control slow speeds when using analog sticks
		directionLength = directionLength * directionLength;
			
		// Multiply the normalized direction vector by the modified length
		directionVector = directionVector * directionLength;
	}
	
	// Rotates the local direction by the player's facing.
	motor.inputMoveDirection = transform.rotation * directionVector;
	
	motor.inputJump = bjump;
}
}
