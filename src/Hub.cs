/*
 * Drives a health bar with a lagging second bar. SetHp moves the main fill at once and restarts a
 * 0.8 s timer, then Update lets the delayed fill drain toward it. Ki is shown as a whole-number
 * percent.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hub : MonoBehaviour
{
    public Image IMG_AVATAR;
    public Image IMG_HP;
    public Image IMG_DELAYHP;
    public Text TXT_KI;
    private const float HpDelay = 0.8f;
    private float delayTimer;
    public void SetMaxHp(float maxHp)
    {
    }

    public void SetAvatar(string image)
    {
        IMG_AVATAR.sprite = Resources.Load<Sprite>(string.Format("UI/MenuAvatar/{0}", image));
    }

    public void SetHp(float hp_)
    {
        // After a rise, or once the last drain has finished, the delayed bar first snaps to the
        // old value so it only trails drops.
        if (IMG_HP.fillAmount > IMG_DELAYHP.fillAmount || delayTimer < 0f)
        {
            IMG_DELAYHP.fillAmount = IMG_HP.fillAmount;
        }
        delayTimer = HpDelay;
        IMG_HP.fillAmount = hp_;
    }
    public void SetKi(float ki_)
    {
        TXT_KI.text = (int)ki_ + "%";
    }

    public void SetAvatar(Sprite spr)
    {
        IMG_AVATAR.sprite = spr;
    }
    private void Update()
    {
        delayTimer -= Time.deltaTime;
        if (delayTimer < 0f)
        {
            // Drains 0.001 per frame, so speed depends on frame rate; Max stops it below the main
            // bar.
            IMG_DELAYHP.fillAmount = Mathf.Max(IMG_HP.fillAmount, IMG_DELAYHP.fillAmount - 0.001f);
        }
    }
}
