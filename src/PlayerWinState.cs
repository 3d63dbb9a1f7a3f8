/*
 * Plays the win sequence. Entering it records the win and the player's HP in GameManager, then
 * shows the win animation if the player is grounded or the falling animation if airborne. While
 * airborne, a gravity of 500 per second squared pulls the player down, and the landing frame
 * switches to the win animation.
 */
using UnityEngine;

public class PlayerWinState : BasicState
{
    private PlayerControl _parent;
    private Vector2 _velocity = Vector2.zero;
    private float gravity = 500f;
    public PlayerWinState(PlayerControl fighter)
    {
        _stateID = StateID.NullStateID;
        _parent = fighter;
    }

    public override void EnterState()
    {
        SingletonMono<GameManager>.I.isWin = true;
        SingletonMono<GameManager>.I.currentHP = _parent.HP;
        _parent.StopFacingEnemy();

        if (_parent.moveHandler.isGrounded)
        {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.WIN, string.Empty);
        }
        else
        {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.MOVE_DOWN, string.Empty);
        }
    }

    public override void ExcuseState()
    {
        if (!_parent.moveHandler.isGrounded)
        {
            _velocity.y -= gravity * Time.deltaTime;
            _parent.moveHandler.move(_velocity * Time.deltaTime);
            // Velocity is read back from moveHandler, so the next frame's gravity builds on the
            // motion it reports.
            _velocity = _parent.moveHandler.velocity;
        }

        if (_parent.moveHandler.becameGroundedThisFrame)
        {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.WIN, string.Empty);
        }
    }
}
