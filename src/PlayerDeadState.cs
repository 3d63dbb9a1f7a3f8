/*
 * Plays the defeat sequence. If the player dies on the ground, the dead pose, smash effect and
 * sound play at once and the GUI is told to show the death. If the player is airborne, the body is
 * knocked away under gravity, and the same landing effects fire on the frame it touches ground.
 */
using UnityEngine;

public class PlayerDeadState : BasicState
{
  private PlayerControl _parent;
 
  private float gravity = 900f;
  private float friction = 300f;
  private Vector2 _velocity = Vector2.zero;
  
  public PlayerDeadState(PlayerControl fighter)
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

      SingletonMono<InGameGUI>.I.startShowDeadOne = true;
    }
    else
    {
      _parent.ghostEffect.RunGhostFx(_parent.currentPowerData.ghostColor);
      _parent.animator.Play(AnimationIndex.eAnimationIndex.FALL, string.Empty);

      if (_parent.isFacingRight)
      {
        // Pushed away from the facing direction; friction slows x toward zero either way.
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
      _velocity.y -= gravity * Time.deltaTime;

      if (_velocity.x > 0)
      {
        _velocity.x = _velocity.x - friction * Time.deltaTime;
      }
      else
      {
        // Min keeps a leftward push from passing zero. At 300 per second, -500 stops after about
        // 1.7 s.
        _velocity.x = Mathf.Min(_velocity.x + friction * Time.deltaTime, 0);
      }

      _parent.moveHandler.move(_velocity * Time.deltaTime);
      // Reading velocity back from moveHandler lets collisions cut the speed before the next frame
      // applies gravity and friction.
      _velocity = _parent.moveHandler.velocity;
    }

    if (_parent.moveHandler.becameGroundedThisFrame)
    {
      _parent.ghostEffect.StopGhostFx();
      _parent.animator.Play(AnimationIndex.eAnimationIndex.DEAD, string.Empty);
      _parent.effectSpam.SpawnGroundSmashFX();
      _parent.UpdateFacingEnemy();
      _parent.audioHandle.PlaySound(SoundIndex.GROUND_SMASH);
      SingletonMono<InGameGUI>.I.startShowDeadOne = true;
    }
  }
}
