/*
 * Moves the player under stick input and picks the matching animations and ground effects.
 * ExcuseState eases a velocity toward input times moveSpeed and passes it to moveHandler. It then
 * reads the handler's velocity back, so collisions and grounding shape the next frame's easing.
 * Vertical movement toward the opponent's side gets 50 extra units of target speed. CheckNextState
 * leaves for block, charge, the ki move, attack, dash or idle, in that priority order, and one
 * shared cooldown spaces out the ground effects.
 */
using UnityEngine;

public class PlayerMoveState : BasicState
{
    private PlayerControl _parent;

    private Vector2 moveSpeed;
    private Vector2 _velocity = Vector2.zero;
    /// <summary>
    /// Multiplied by deltaTime to give the lerp fraction. At 60 fps about 0.33 of the gap closes
    /// each frame, and because Mathf.Lerp clamps, frames of 0.05 s or longer snap straight to the
    /// target.
    /// </summary>
    private float smoothedMovementFactor = 20;
    /// <summary>
    /// Cooldown for the ground move effects; an effect spawns only while this is below zero.
    /// </summary>
    private float timeSpamFX;

    public PlayerMoveState(PlayerControl fighter)
    {
        _stateID = StateID.MoveStateID;
        _parent = fighter;
    }

    public override void LoadData()
    {
        moveSpeed = _parent.currentPowerData.moveSpd;
    }

    public override void EnterState()
    {
        // Starts from the handler's current velocity so that momentum from the previous state
        // carries into the easing.
        _velocity = _parent.moveHandler.velocity;
    }

    private void UpdateAnimation()
    {
        // Horizontal input wins ties, and with no input on either axis no new animation is played.
        if (Mathf.Abs(_parent.inputCtr.moveX) >= Mathf.Abs(_parent.inputCtr.moveY))
        {
            if (_parent.inputCtr.moveX > 0)
            {
                if (_parent.isFacingRight)
                {
                    _parent.animator.Play(AnimationIndex.eAnimationIndex.MOVE_FORWARD);
                    SpawmMoveForwardFX();
                }
                else
                {
                    _parent.animator.Play(AnimationIndex.eAnimationIndex.MOVE_BACK);
                    SpawmMoveBackFX();
                }
            }
            else if (_parent.inputCtr.moveX < 0)
            {
                if (!_parent.isFacingRight)
                {
                    _parent.animator.Play(AnimationIndex.eAnimationIndex.MOVE_FORWARD);
                    // The flip flag is set only when moving forward to the left.
                    SpawmMoveForwardFX(true);
                }
                else
                {
                    _parent.animator.Play(AnimationIndex.eAnimationIndex.MOVE_BACK);
                    SpawmMoveBackFX();
                }
            }
        }
        else
        {
            if (_parent.inputCtr.moveY > 0)
            {
                _parent.animator.Play(AnimationIndex.eAnimationIndex.MOVE_UP);
            }
            else if (_parent.inputCtr.moveY < 0)
            {
                // Holding down while grounded shows the idle pose instead of the down animation.
                if (_parent.moveHandler.isGrounded)
                {
                    _parent.animator.Play(AnimationIndex.eAnimationIndex.IDLE);
                }
                else
                {
                    _parent.animator.Play(AnimationIndex.eAnimationIndex.MOVE_DOWN);
                }
            }
        }
        if (_parent.moveHandler.becameGroundedThisFrame)
        {
            _parent.effectSpam.SpawnJumpFX();
        }

        // This countdown runs after the effect helpers, so a timer starting at zero blocks effects
        // on the first frame.
        if (timeSpamFX >= 0)
        {
            timeSpamFX -= Time.deltaTime;
        }
    }

    public override void ExcuseState()
    {
        // Example: x velocity 0, moveX 1 and moveSpeed.x 6 at 60 fps give about 2 after one frame
        // and 3.3 after two.
        _velocity.x = Mathf.Lerp(_velocity.x, (_parent.inputCtr.moveX * moveSpeed.x), (Time.deltaTime * smoothedMovementFactor));
        Vector3 opDir = _parent.GetOpDirection();
        // Vertical input whose sign matches the y of the opponent direction targets moveSpeed.y
        // plus 50.
        if (opDir.y < 0 && _parent.inputCtr.moveY < 0)
        {
            _velocity.y = Mathf.Lerp(_velocity.y, (_parent.inputCtr.moveY * (moveSpeed.y + 50.0f)), (Time.deltaTime * smoothedMovementFactor));
        }
        else if (opDir.y > 0 && _parent.inputCtr.moveY > 0)
        {
            _velocity.y = Mathf.Lerp(_velocity.y, (_parent.inputCtr.moveY * (moveSpeed.y + 50.0f)), (Time.deltaTime * smoothedMovementFactor));
        }
        else
        {
            _velocity.y = Mathf.Lerp(_velocity.y, (_parent.inputCtr.moveY * moveSpeed.y), (Time.deltaTime * smoothedMovementFactor));
        }
        _parent.moveHandler.move(_velocity * Time.deltaTime);
        _velocity = _parent.moveHandler.velocity;
        _parent.UpdateFacingEnemy();
        UpdateAnimation();
    }

    private void SpawmMoveForwardFX(bool isFlip = false)
    {
        if (_parent.moveHandler.isGrounded && timeSpamFX < 0)
        {
            _parent.effectSpam.SpawnMoveFX(isFlip);
            // Forward effects repeat at most every 0.1 s and back smoke every 0.2 s, and both
            // share one cooldown.
            timeSpamFX = 0.1f;
        }
    }

    private void SpawmMoveBackFX()
    {
        if (_parent.moveHandler.isGrounded && timeSpamFX < 0)
        {
            _parent.effectSpam.SpawnSmokeFX();
            timeSpamFX = 0.2f;
        }
    }

    public override void CheckNextState()
    {
        if (_parent.inputCtr.blockHold)
        {
            _parent.ChangeState(_parent.blockState);
        }
        else if (_parent.inputCtr.charge)
        {
            _parent.ChangeState(_parent.chargeEnergyState);
        }
        else if (_parent.inputCtr.ki)
        {
            // If the ki move or the dash cannot start, the player stays in this state for that
            // frame instead of falling through to lower-priority inputs.
            if (_parent.normalMoveState.CanEnterState())
            {
                _parent.ChangeState(_parent.normalMoveState);
            }
        }
        else if (_parent.inputCtr.attack)
        {
            _parent.ChangeState(_parent.atkComboState[0]);
        }
        else if (_parent.inputCtr.teleport)
        {
            if (_parent.dashState.CanEnterState())
            {
                _parent.ChangeState(_parent.dashState);
            }
        }
        else if (_parent.inputCtr.moveX == 0 && _parent.inputCtr.moveY == 0)
        {
            // Idle is chosen only when both axes are exactly zero.
            _parent.ChangeState(_parent.idleState);
        }
    }

    public override void ExitState()
    {

    }
}
