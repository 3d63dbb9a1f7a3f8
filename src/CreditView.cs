/*
 * Credits screen that goes back to the previous view behind a loading transition, and ends that
 * transition on entry.
 */
using UnityEngine;

public class CreditView : View {

	public CreditView() {
	}


	public void OnClose() {
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.BACK);

		SingletonMono<GlobalGUI>.I.loadUIView.StartoadView(() => {
			ViewManager.SwitchPrevious ();
		});
	}


	public override void WalkedIn() {
		SingletonMono<GlobalGUI>.I.loadUIView.EndLoadView(null);
	}

}
