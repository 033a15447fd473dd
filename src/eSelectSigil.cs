/*
 * Placed on each sigil choice: a click plays the button sound, then passes this sigil's id and
 * transform on.
 */
using UnityEngine;

public class eSelectSigil : MonoBehaviour {
	public int id ;
	
	#region EventHandlerMethods

	public void OnClick(){
		Singleton<cAudioUtilities>.Instance.PlaySfxButtonPress();
		Singleton<cSelectSigil>.Instance.SelectSigil(id,this.gameObject.transform);
	}

	public void Close(){
		Singleton<cSelectSigil>.Instance.Close() ;
	}

	#endregion
}
