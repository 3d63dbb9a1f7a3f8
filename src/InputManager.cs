/*
 * Polls ControlFreak2 axes and buttons and stores them in public fields. Gameplay code reads those
 * fields after each UpdateInput call.
 */
using UnityEngine;
using ControlFreak2;
using TouchPhase = UnityEngine.TouchPhase;

public class InputManager
{
	[HideInInspector] public float moveX;
	[HideInInspector] public float moveY;
	[HideInInspector] public bool attack;
	[HideInInspector] public bool charge;
	[HideInInspector] public bool blockPress;
	[HideInInspector] public bool blockHold;
	[HideInInspector] public bool ki;
	[HideInInspector] public bool teleport;
	[HideInInspector] public bool screenTab;

	public void UpdateInput()
	{
		this.moveX = CF2Input.GetAxis("Horizontal");
		this.moveY = CF2Input.GetAxis("Vertical");

		// Normalizing keeps only the stick's direction. For example, (0.5, 0.5) becomes about
		// (0.707, 0.707), and a near-zero input becomes (0, 0).
		Vector2 newVec = new Vector2(moveX, moveY);
		newVec.Normalize();
		moveX = newVec.x;
		moveY = newVec.y;

		this.attack = CF2Input.GetButtonDown("ATK");
		this.ki = CF2Input.GetButtonDown("KI");
		this.teleport = CF2Input.GetButtonDown("TELEPORT");

		// BLOCK is read twice so callers can tell the frame a press starts from the frames it is
		// held.
		this.blockPress = CF2Input.GetButtonDown("BLOCK");
		this.blockHold = CF2Input.GetButton("BLOCK");
		this.charge = CF2Input.GetButton("CHARGE");
		this.screenTab = CF2Input.GetButtonDown("SCREEN_TAB");


	}
}
