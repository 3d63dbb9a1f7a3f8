/*
 * Holds the block pose while the block button is held and returns to idle when it is released.
 * Entering again through ReloadState only turns the player back toward the enemy.
 */
using UnityEngine;

public class PlayerBlockState:BasicState
{
  private PlayerControl _parent;

  public override void CheckNextState()
  {
    if (!_parent.inputCtr.blockHold)
    {
      _parent.ChangeState(_parent.idleState);
    }
  }

  public override void ReloadState(ReloadStateParam reloadData = null)
  {
    _parent.ForceFacingEnemy();
  }

  public override void EnterState()
  {
    _parent.audioHandle.PlaySound(SoundIndex.JUMP);
    _parent.animator.Play(AnimationIndex.eAnimationIndex.BLOCK, string.Empty);
  }

  public PlayerBlockState(PlayerControl fighter)
  {
    _stateID = StateID.BlockStateID;
    _parent = fighter;
  }

  public override void ExitState()
  {

  }
}
