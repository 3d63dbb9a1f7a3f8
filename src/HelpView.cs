/*
 * Help screen whose close goes back to the previous view, or to the empty view when there is none.
 */
using UnityEngine;

public class HelpView : View {

	public HelpView() {
	}


	public void OnClose() {
		SingletonMono<AudioManager>.I.PlaySound(MenuSoundIndex.BACK);
		if (ViewManager.GetPreviousView () != ViewIndex.None) {
			ViewManager.SwitchPrevious();
		} else {
			ViewManager.BackEmptyWithView (ViewIndex.EmptyView);
		}
	}

}
