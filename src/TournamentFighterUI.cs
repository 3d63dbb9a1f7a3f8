/*
 * Shows one tournament fighter slot. It sets the icon by fighter name, gives the player's slot a
 * special background, and grays the icon and shows a lose mark on elimination.
 */
using UnityEngine;
using UnityEngine.UI;
public class TournamentFighterUI : MonoBehaviour
{
    public Image FighterIcon;
    public Image LoseImage;
    public void SetFighter(string fighterName)
    {
        var fighterRecord = ConfigDataManager.configFighter.records.Find(x => x.name == fighterName);
        // A name with no config record gets the question-mark sprite.
        FighterIcon.sprite = (fighterRecord != null) ? Resources.Load<Sprite>("UI/MenuAvatar/" + fighterRecord.image) : GlobalGUI.I.QuestionSprite;
        // Clearing the material undoes any grayscale that SetLose left on a reused slot.
        FighterIcon.material = null;
        FighterIcon.preserveAspect = true;
        if (fighterName == TournamentManager.I.GetPlayerFighterName())
        {
            GetComponent<Image>().sprite = GlobalGUI.I.PlayerTournamentBGSprite;
        }
        LoseImage.gameObject.SetActive(false);
    }
    public void SetLose()
    {
        FighterIcon.material = GlobalGUI.I.GrayscaleMaterial;
        LoseImage.gameObject.SetActive(true);
    }
}
