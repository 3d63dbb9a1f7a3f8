/*
 * Plays the NPC's death. On the ground it shows the dead pose at once with smash effect and sound,
 * and raises the GUI's dead flag. In the air it plays a fall with a ghost trail, knocked 500 units
 * per second backward from its facing, and then applies gravity and friction each frame until
 * landing, which triggers the same ground sequence. No transition out is defined here.
 */
using UnityEngine;

public class NPCDeadState : BasicState
{
    NpcControl _parent;
    float gravity = 900;
    float friction = 300;
    Vector2 _velocity = Vector2.zero;
    public NPCDeadState(NpcControl fighter)
    {
        _stateID = StateID.NullStateID;
        _parent = fighter;
    }


    public override void EnterState()
    {
        if (_parent.moveHandler.isGrounded)
        {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.DEAD, string.Empty);
            _parent.effectSpam.SpawnGroundSmashFX();
            _parent.UpdateFacingEnemy();
            _parent.audioHandle.PlaySound(SoundIndex.GROUND_SMASH);
            InGameGUI.I.startShowDeadOne = true;
        }
        else
        {
            _parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);
            _parent.animator.Play(AnimationIndex.eAnimationIndex.FALL, string.Empty);

            if (_parent.isFacingRight)
            {
                // Facing right pushes the body left, and facing left pushes it right.
                _velocity.x = -500;
            }
            else
            {
                _velocity.x = 500;
            }
        }
    }

    public override void ExcuseState()
    {
        if (!_parent.moveHandler.isGrounded)
        {
            // Gravity 900 per second; after 0.5 s of falling, y velocity has dropped by 450.
            _velocity.y -= gravity * Time.deltaTime;

            // Friction slows x toward zero from either side.
            if (_velocity.x > 0)
            {
                _velocity.x = _velocity.x - friction * Time.deltaTime;
            }
            else
            {
                // Clamped at zero; starting at -500 with friction 300, x reaches 0 after about
                // 1.67 s.
                _velocity.x = Mathf.Min(_velocity.x + friction * Time.deltaTime, 0);
            }


            _parent.moveHandler.move(_velocity * Time.deltaTime);
            // The velocity is read back from the move handler, so changes the handler made during
            // the move carry into the next frame.
            _velocity = _parent.moveHandler.velocity;
        }


        // Runs once on the landing frame, stopping the trail and playing the same ground sequence
        // as a grounded entry.
        if (_parent.moveHandler.becameGroundedThisFrame)
        {
            _parent.ghostEffect.StopGhostFx();
            _parent.animator.Play(AnimationIndex.eAnimationIndex.DEAD, string.Empty);
            _parent.effectSpam.SpawnGroundSmashFX();
            _parent.UpdateFacingEnemy();
            _parent.audioHandle.PlaySound(SoundIndex.GROUND_SMASH);
            InGameGUI.I.startShowDeadOne = true;
        }
    }
}
