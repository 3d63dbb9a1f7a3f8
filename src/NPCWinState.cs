/*
 * Plays the NPC's win pose. If the NPC is airborne on entry, it plays the falling animation and is
 * pulled down by its own gravity each frame. It switches to the win animation on the frame it
 * lands.
 */
using UnityEngine;

public class NPCWinState : BasicState
{
    private NpcControl _parent;
    private float gravity = 500f;
    private Vector2 _velocity = Vector2.zero;

    public NPCWinState(NpcControl fighter)
    {
        _stateID = StateID.NullStateID;
        _parent = fighter;
    }

    public override void EnterState()
    {
        SingletonMono<GameManager>.I.isWin = false;

        _parent.StopFacingEnemy();
        if (_parent.moveHandler.isGrounded)
        {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.WIN,string.Empty);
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
            // Velocity is read back from moveHandler, so a landing or collision that changed it
            // carries into the next frame.
            _velocity = _parent.moveHandler.velocity;
        }

        if (_parent.moveHandler.becameGroundedThisFrame)
        {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.WIN, string.Empty);
        }
    }
}
