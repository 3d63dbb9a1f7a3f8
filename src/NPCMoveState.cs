/*
 * Moves an NPC freely each frame by easing a velocity toward moveDirection scaled by moveSpeed and
 * passing the per-frame step to the parent's move handler. It then reads the handler's velocity
 * back, so anything the handler changed carries into the next frame's easing. Vertical speed gets
 * an extra 50 when moveDirection.y has the same sign as the y of GetOpDirection. Animation choice
 * and ground effects follow, with one shared timer throttling the effects, and the AI decides
 * transitions through MoveStateThinking.
 */
using UnityEngine;

public class NPCMoveState : BasicState
{
    private NpcControl _parent;
    private Vector2 _velocity = Vector2.zero;
    /// <summary>
    /// Shared cooldown for both ground effects: one spawns only while this is below zero, then it
    /// resets to 0.1 s (forward) or 0.2 s (back).
    /// </summary>
    private float timeSpamFX = 0f;
    /// <summary>
    /// Lerp factor: at 60 fps t = 20/60 ≈ 0.33, so each frame covers a third of the remaining gap;
    /// frames longer than 0.05 s push t past 1, which Lerp clamps to the target.
    /// </summary>
    private float smoothedMovementFactor = 20f;
    private Vector2 moveSpeed = new Vector2(150, 100);
    public Vector2 moveDirection = Vector2.zero;

    public NPCMoveState(NpcControl fighter)
    {
        _stateID = StateID.MoveStateID;
        _parent = fighter;
    }


    public override void CheckNextState()
    {
        _parent.aiControl.MoveStateThinking();
    }

    public override void ExcuseState()
    {
        _velocity.x = Mathf.Lerp(_velocity.x, moveDirection.x * moveSpeed.x, Time.deltaTime * smoothedMovementFactor);
        Vector3 npcDirection = _parent.GetOpDirection();
        // With moveSpeed.y of 100, matching signs give a target of ±150 instead of ±100.
        if (npcDirection.y < 0 && moveDirection.y < 0)
        {
            _velocity.y = Mathf.Lerp(_velocity.y, moveDirection.y * (moveSpeed.y + 50f), Time.deltaTime * smoothedMovementFactor);
        }
        else if (npcDirection.y > 0 && moveDirection.y > 0)
        {
            _velocity.y = Mathf.Lerp(_velocity.y, moveDirection.y * (moveSpeed.y + 50f), Time.deltaTime * smoothedMovementFactor);
        }
        else
        {
            _velocity.y = Mathf.Lerp(_velocity.y, moveDirection.y * moveSpeed.y, Time.deltaTime * smoothedMovementFactor);
        }
        _parent.moveHandler.move(_velocity * Time.deltaTime);
        // Reading the handler's velocity back means the next Lerp starts from the handler's value,
        // not from the requested one.
        _velocity = _parent.moveHandler.velocity;
        _parent.UpdateFacingEnemy();
        UpdateAnimation();
    }

    private void SpawmMoveForwardFX(bool isFlip)
    {
        if (_parent.moveHandler.isGrounded && timeSpamFX < 0f)
        {
            _parent.effectSpam.SpawnMoveFX(isFlip);
            timeSpamFX = 0.1f;
        }
    }

    private void UpdateAnimation()
    {
        // Ties go to the horizontal branch, so a zero moveDirection lands here, matches neither
        // sign test and plays nothing new.
        if (Mathf.Abs(moveDirection.x) >= Mathf.Abs(moveDirection.y))
        {
            // Forward or back depends on whether the move points the way the NPC faces; the flip
            // flag mirrors the forward effect when facing left.
            if (moveDirection.x > 0f)
            {
                if (_parent.isFacingRight)
                {
                    _parent.animator.Play(AnimationIndex.eAnimationIndex.MOVE_FORWARD);
                    SpawmMoveForwardFX(false);
                }
                else
                {
                    _parent.animator.Play(AnimationIndex.eAnimationIndex.MOVE_BACK);
                    SpawmMoveBackFX();
                }
            }
            else if (moveDirection.x < 0f)
            {
                if (!_parent.isFacingRight)
                {
                    _parent.animator.Play(AnimationIndex.eAnimationIndex.MOVE_FORWARD);
                    SpawmMoveForwardFX(true);
                }
                else
                {
                    _parent.animator.Play(AnimationIndex.eAnimationIndex.MOVE_BACK);
                    SpawmMoveBackFX();
                }
            }
        }
        else if (moveDirection.y >= 0f)
        {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.MOVE_UP);
        }
        else if (_parent.moveHandler.isGrounded)
        {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.IDLE);
        }
        else
        {
            _parent.animator.Play(AnimationIndex.eAnimationIndex.MOVE_DOWN);
        }
        if (_parent.moveHandler.becameGroundedThisFrame)
        {
            _parent.effectSpam.SpawnJumpFX();
        }
        // The timer only counts down while non-negative, so it stops just below zero until an
        // effect resets it.
        if (timeSpamFX >= 0f)
        {
            timeSpamFX -= Time.deltaTime;
        }
    }
    public override void EnterState()
    {
    }
    public override void LoadData()
    {
            // Replaces the built-in 150, 100 default with the current power data's speed.
            moveSpeed = _parent.currentPowerData.moveSpd;
    }

    public override void ExitState()
    {
    }

    private void SpawmMoveBackFX()
    {
        if (_parent.moveHandler.isGrounded && timeSpamFX < 0f)
        {
            _parent.effectSpam.SpawnSmokeFX();
            timeSpamFX = 0.2f;
        }
    }
}
