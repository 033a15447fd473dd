using UnityEngine;

[AddComponentMenu("Scripts/Events/eVipTierUpDialog")]
public class eVipTierUpDialog : MonoBehaviour {
	#region Action Events
	
	/// <summary>
	/// Handler for gift-button
	/// </summary>
	public void OpenGifts()
	{
		Singleton<cVipTierUpDialog>.Instance.OpenGifts ();
	}


	public void OpenVip(){

		Singleton<cVipTierUpDialog>.Instance.OpenVip ();
	}
	
	/// <summary>
	/// Handler for close-button
	/// </summary>
	public void Close()
	{
		Singleton<cVipTierUpDialog>.Instance.Close();
	}
	#endregion
}
