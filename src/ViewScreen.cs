/// <summary>
/// How a view pushed on cViewStack covers the screen; the stack raises its background events from it.
/// </summary>
public enum ViewScreen
{
	Dialog,
	DialogBlurr,
	FullScreen,
	FullScreenBlurr,
	IsoInfoView
}
