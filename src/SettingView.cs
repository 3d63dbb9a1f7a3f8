/*
 * Shows the settings screen, with sound, music and vibration switches stored as flags on
 * DataManager. Setup draws each flag as an "ON"/"OFF" label and colours the label's parent image,
 * green for on and black for off. Each toggle handler flips its flag and redraws only its own
 * switch. Other handlers open the credits screen, return to the menu behind the loading screen,
 * open the gift-code or help dialog, or open an external page.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingView : View
{
  public Text LBL_SOUND;
  public Text LBL_MUSIC;
  public Text LBL_VIBRATE;

  public SettingView()
  {
  }

  public override void Setup(ViewParams viewParams)
  {
    if (SingletonMono<DataManager>.I.isSoundOn)
    {
      LBL_SOUND.text = "ON";
    }
    else
    {
      LBL_SOUND.text = "OFF";
    }

    if (SingletonMono<DataManager>.I.isMusicOn)
    {
      LBL_MUSIC.text = "ON";
    }
    else
    {
      LBL_MUSIC.text = "OFF";
    }

    if (SingletonMono<DataManager>.I.isVibrateOn)
    {
      LBL_VIBRATE.text = "ON";
    }
    else
    {
      LBL_VIBRATE.text = "OFF";
    }

    // The colour is picked by comparing the label text, so the text must be set before this line.
    LBL_SOUND.transform.parent.GetComponent<Image>().color = LBL_SOUND.text == "ON" ? new Color(17 / 255f, 171 / 255f, 42 / 255f) : Color.black;
    LBL_MUSIC.transform.parent.GetComponent<Image>().color = LBL_MUSIC.text == "ON" ? new Color(17 / 255f, 171 / 255f, 42 / 255f) : Color.black;
    LBL_VIBRATE.transform.parent.GetComponent<Image>().color = LBL_VIBRATE.text == "ON" ? new Color(17 / 255f, 171 / 255f, 42 / 255f) : Color.black;
  }

  public override void WalkedIn()
  {
    // Closes the loading screen started by the view that switched here.
    SingletonMono<GlobalGUI>.I.loadUIView.EndLoadView(null);
  }

  public void OnSoundChange()
  {
    // Here the flag flips before the click plays, while the music and vibration handlers play the
    // click first.
    SingletonMono<DataManager>.I.isSoundOn = !SingletonMono<DataManager>.I.isSoundOn;
    if (SingletonMono<DataManager>.I.isSoundOn)
    {
      LBL_SOUND.text = "ON";
    }
    else
    {
      LBL_SOUND.text = "OFF";
    }
    LBL_SOUND.transform.parent.GetComponent<Image>().color = LBL_SOUND.text == "ON" ? new Color(17 / 255f, 171 / 255f, 42 / 255f) : Color.black;

    SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
  }

  public void OnMusicChange()
  {
    SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
    SingletonMono<DataManager>.I.isMusicOn = !SingletonMono<DataManager>.I.isMusicOn;
    if (SingletonMono<DataManager>.I.isMusicOn)
    {
      LBL_MUSIC.text = "ON";
    }
    else
    {
      LBL_MUSIC.text = "OFF";
    }

    LBL_MUSIC.transform.parent.GetComponent<Image>().color = LBL_MUSIC.text == "ON" ? new Color(17 / 255f, 171 / 255f, 42 / 255f) : Color.black;
  }

  public void OnVibrateChange()
  {
    SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
    SingletonMono<DataManager>.I.isVibrateOn = !SingletonMono<DataManager>.I.isVibrateOn;
    if (SingletonMono<DataManager>.I.isVibrateOn)
    {
      LBL_VIBRATE.text = "ON";
    }
    else
    {
      LBL_VIBRATE.text = "OFF";
    }

    LBL_VIBRATE.transform.parent.GetComponent<Image>().color = LBL_VIBRATE.text == "ON" ? new Color(17 / 255f, 171 / 255f, 42 / 255f) : Color.black;
  }

  public void OnCredit()
  {
    SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.CLICK);
    // The view switch runs as the loading screen's callback, and CreditView is expected to end it.
    SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(delegate ()
    {
      ViewManager.SwitchView(ViewIndex.CreditView);
    });
  }

  public void OnClose()
  {
    SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.BACK);
    SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(delegate ()
    {
      ViewManager.BackEmptyWithView(ViewIndex.MenuView, null, null);
    });
  }

  public void OnGiftCode()
  {
    DialogManager.Show(DialogIndex.GiftCodeDialog);
  }

  public void OnControl()
  {
    DialogManager.Show(DialogIndex.HelpDialog);
  }

  public void OnFB()
  {
    // Opens the page outside the app through Unity's Application.OpenURL.
    Application.OpenURL("https://www.facebook.com/ExampleGamePage");
  }
}
