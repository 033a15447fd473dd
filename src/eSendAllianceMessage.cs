/*
 * Forwards the alliance message dialog's send and close buttons to cSendAllianceMessage.
 */
using UnityEngine;

public class eSendAllianceMessage : MonoBehaviour {

	#region EventHandlerMethods
	public void Send()
	{
		Singleton<cSendAllianceMessage>.Instance.Send();
	}
	public void Close()
	{
		Singleton<cSendAllianceMessage>.Instance.Close() ;
	}
	#endregion
}
