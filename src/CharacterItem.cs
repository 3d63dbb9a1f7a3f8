/*
 * Draws one character slot. ShowData loads the avatar and remembers the unlock and trial flags,
 * and grays both images when neither flag holds. SetChoosed then picks the active, trial or normal
 * frame from those flags. ShowLock hides the avatar behind the unknown sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterItem : MonoBehaviour {
	public Sprite SPR_ACTIVE;
	public Sprite SPR_NORMAL;
	public Sprite SPR_UNKNOW;
	public Sprite SPR_TRIAL;
	public Button BTN_CHOOSE;
	public Image IMG_BG;
	public Image IMG_AVATAR;
	public static bool TRIAL_MODE = false;
	bool _isUnlocked;
	bool _canTrial;
	public bool IsUnlocked { get { return _isUnlocked; } }

	public void ShowData(string image, bool isUnlocked, bool canTrial) {
		IMG_AVATAR.sprite = Resources.Load<Sprite>(string.Format("UI/MenuAvatar/{0}", image));
		IMG_AVATAR.preserveAspect = true;
		IMG_AVATAR.gameObject.SetActive(true);
		_isUnlocked = isUnlocked;
		_canTrial = canTrial;
		// A trial character keeps full color even while locked; only a character that is neither
		// unlocked nor trialable gets the grayscale material.
		if (isUnlocked || _canTrial) {
			IMG_AVATAR.material = null;
			IMG_BG.material = null;
		} else {
			IMG_AVATAR.material = SingletonMono<GlobalGUI>.I.GrayscaleMaterial;
			IMG_BG.material = SingletonMono<GlobalGUI>.I.GrayscaleMaterial;
		}
	}

	public void ShowLock() {
		IMG_AVATAR.gameObject.SetActive(false);
		IMG_BG.sprite = SPR_UNKNOW;
	}

	public void SetChoosed(bool isChoosed) {
		if (isChoosed) {
			IMG_AVATAR.material = null;
			IMG_BG.material = null;
			IMG_BG.sprite = SPR_ACTIVE;
		} else {
			// The trial frame shows only for a locked character that can be tried, so an unlocked
			// one always gets the normal frame.
			IMG_BG.sprite = (_canTrial && !_isUnlocked) ? SPR_TRIAL : SPR_NORMAL;
			// A locked character turns gray again, as ShowData drew it.
			if (!_isUnlocked && !_canTrial) {
				IMG_AVATAR.material = SingletonMono<GlobalGUI>.I.GrayscaleMaterial;
				IMG_BG.material = SingletonMono<GlobalGUI>.I.GrayscaleMaterial;
			}
		}
	}
			
}
