/*
 * Drives one shop entry's UI: SetUnlocked swaps the unlock button and store link for the unlocked
 * marker, while SetPrice shows the currency icon, a price label or an ad-count message and picks
 * the matching button sprite.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShopItem : MonoBehaviour
{

    public Sprite NormalSprite;
    public Sprite AdsSprite;


    public Text DisplayText;
    public Button BTN_UNLOCK;
    public Spine.Unity.SkeletonGraphic IMG_FIGHTER;
    public Text LBL_PRICE;
    public Image IMG_ZENIE;
    public Image IMG_DIAMOND;
    public GameObject OBJ_UNLOCKED;
    public GameObject OBJ_GOTOSTORE;
    public Text VIEWADS;
    public Text AdsText;
    [HideInInspector]
    public int fighterIndex = 0;

    public void SetUnlocked(bool isUnlocked)
    {
        // The button and store link are visible exactly when the unlocked marker is hidden.
        BTN_UNLOCK.gameObject.SetActive(!isUnlocked);
        OBJ_UNLOCKED.SetActive(isUnlocked);
        OBJ_GOTOSTORE.SetActive(!isUnlocked);
    }
    public void SetPrice(CurrencyType type, int amount, int currentAmong)
    {
        // Each icon is shown only for its own type, so ADS shows no icon and no AdsText.
        IMG_ZENIE.gameObject.SetActive(type == CurrencyType.ZENIE);
        IMG_DIAMOND.gameObject.SetActive(type == CurrencyType.DIAMOND);
        AdsText.gameObject.SetActive(type == CurrencyType.DIRECT_ADS);
        if (type == CurrencyType.ADS)
        {
            
            Vector3 pos = LBL_PRICE.transform.localPosition;
            // The label is moved to local x = 19 and stays there if a later call shows it in the
            // price branch.
            pos.x = 19f;
            LBL_PRICE.transform.localPosition = pos;
            LBL_PRICE.gameObject.SetActive(false);
            VIEWADS.gameObject.SetActive(true);
            VIEWADS.text = string.Format("View total {0} Ads\nto unlock", amount);
            BTN_UNLOCK.image.sprite=AdsSprite;
        }
        else if (type == CurrencyType.DIRECT_ADS)
        {

            Vector3 pos = LBL_PRICE.transform.localPosition;
            pos.x = 19f;
            LBL_PRICE.transform.localPosition = pos;
            LBL_PRICE.gameObject.SetActive(false);
            VIEWADS.gameObject.SetActive(true);
            // For example, currentAmong 2 and amount 5 show "View 2/5 Ads", then "to unlock" on a
            // second line.
            VIEWADS.text = string.Format("View {0}/{1} Ads\nto unlock", currentAmong, amount); ;
            BTN_UNLOCK.image.sprite = AdsSprite;

        }
        else
        {
            LBL_PRICE.gameObject.SetActive(true);
            VIEWADS.gameObject.SetActive(false);
            // An amount of 100 shows "x100".
            LBL_PRICE.text = string.Format("x{0}",amount);
            BTN_UNLOCK.image.sprite = NormalSprite;
        }
    }
}
