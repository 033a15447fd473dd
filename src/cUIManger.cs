/*
 * Switches between the Start and Loading scenes. It closes the controller of the active UI, then
 * loads the scene for the requested one and records it in activeId.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class cUIManger : Singleton<cUIManger>
{
    public enum UI
    {
        none,
        Start,
        Loading
    }

    public UI activeId;

    protected cUIManger()
    {
    }

    public void Initialize()
    {
    }

    public void SetUI(UI id)
    {
        // With none active nothing is closed. Requesting none closes the current UI but loads
        // nothing and leaves activeId unchanged.
        switch (activeId)
        {
			case UI.Start:
				Singleton<cStart>.Instance.OnClose();			
				break;

			case UI.Loading:
				Singleton<cLoading>.Instance.Close();			
				break;
				
			default:
				break;
        }

        switch (id)
        {
        	case UI.Start:
            	LoadScene("StartScene", UI.Start);
				break;
				
			case UI.Loading:
            	LoadScene("LoadingScene", UI.Loading);
				break;
				
			default:
				break;
		}
	}

	
    public void LoadScene(string name, UI id)
    {
		SceneManager.LoadScene(name);
        // activeId is set right after the load is requested, before Unity has finished switching
        // scenes.
        activeId = id;
    }
}
