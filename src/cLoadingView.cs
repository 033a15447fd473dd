using UnityEngine;

/// <summary>
/// The loading screen. refLoading keeps pointing at the destroyed screen after DestoryLoading, so
/// its camera then compares equal to null and callers fall back to the HUD camera.
/// </summary>
public class cLoadingView : Singleton<cLoadingView>
{
	public rLoading refLoading;
	private GameObject loadingView;

	protected cLoadingView ()
	{
	}

	public void Open ()
	{
		if (loadingView == null) {
			loadingView = Instantiate (Resources.Load (kLoading.LOADING_VIEW)) as GameObject;
			loadingView.name = kLoading.LOADING_VIEW;
			refLoading = loadingView.GetComponent<rLoading> ();
		}
		Singleton<cLocale>.Instance.SetLabelString ("KEY_LOADING", refLoading.loadingLbl);
		refLoading.versionLbl.text = "v" + config.DISPLAY_BUILD_VERSION;
		ShowPhase (kLoading.LOADING_PHASE.None);
	}

	public void ShowPhase (kLoading.LOADING_PHASE phase)
	{
		if (loadingView != null) {
			refLoading.progressBar.value = kLoading.PHASE_PROGRESS [(int)phase];
		}
	}

	public void DestoryLoading ()
	{
		if (loadingView != null) {
			Destroy (loadingView);
			loadingView = null;
		}
	}
}
