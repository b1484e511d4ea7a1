// Stand-in for CharacterMotor, Unity's Standard Assets script that moves a character: it moves its transform
// along inputMoveDirection at a set speed, and while inputJump holds it rises a little, then comes back down.
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
	public Vector3 inputMoveDirection = Vector3.zero;
	public bool inputJump;
	float speed = 10.0f;
	float jumpSpeed = 3.0f;
	// Low enough that a 2-unit ray down from the character still meets the ground.
	float maxJump = 1.0f;
	float height;

	void Update()
	{
		float newHeight = inputJump ? Mathf.Min(maxJump, height + jumpSpeed * Time.deltaTime) : Mathf.Max(0, height - jumpSpeed * Time.deltaTime);
		transform.position += inputMoveDirection * speed * Time.deltaTime + Vector3.up * (newHeight - height);
		height = newHeight;
	}
}
