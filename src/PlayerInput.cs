/*
 * Samples ControlFreak2 axes and buttons into public fields on each UpdateInput call, normalizing
 * movement and separating a block press on this frame from a block that is held.
 */
using UnityEngine;

public class PlayerInput
{
	public float moveX;

	public float moveY;

	public bool attack;

	public bool charge;

	public bool blockPress;

	public bool blockHold;

	public bool ki;

	public bool teleport;

	public bool screenTab;

	public void UpdateInput()
	{
		moveX = ControlFreak2.CF2Input.GetAxis("Horizontal");
		moveY = ControlFreak2.CF2Input.GetAxis("Vertical");
		Vector2 direction = new Vector2(moveX, moveY);
		// Normalizing keeps diagonal input at unit length, so (1,1) becomes about (0.707,0.707),
		// and a zero vector stays zero.
		direction.Normalize();
		moveX = direction.x;
		moveY = direction.y;
		attack = ControlFreak2.CF2Input.GetButtonDown("ATK");
		ki = ControlFreak2.CF2Input.GetButtonDown("KI");
		teleport = ControlFreak2.CF2Input.GetButtonDown("TELEPORT");
		blockPress = ControlFreak2.CF2Input.GetButtonDown("BLOCK");
		blockHold = ControlFreak2.CF2Input.GetButton("BLOCK");
		charge = ControlFreak2.CF2Input.GetButton("CHARGE");
		screenTab = ControlFreak2.CF2Input.GetButtonDown("SCREEN_TAB");
	}
}
