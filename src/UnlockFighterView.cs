/*
 * Shows the newly unlocked fighter using the config record indexed by GameManager.npc, loading its
 * sprite from "UI/Intro/" plus the record's image name. OK returns to ArcadeView.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockFighterView : View
{
    public Image newFighterImage;

    public override void Setup(ViewParams viewParams)
    {
        base.Setup(viewParams);

        var currentFighter = ConfigDataManager.configFighter.records[SingletonMono<GameManager>.I.npc];
        // Resources.Load returns null when no sprite exists at that path, which leaves the image
        // without a sprite.
        newFighterImage.sprite = Resources.Load<Sprite>(string.Format("UI/Intro/{0}", currentFighter.image));
    }

    public void OnOK()
    {
        ViewManager.SwitchView(ViewIndex.ArcadeView);
    }

    public override bool PreWalkIn()
    {
        SingletonMono<UI2DManager>.I.ShowUI(UI2DManager.UI2D.ARCADE);
        return base.PreWalkIn();
    }
}
