/*
 * MonoBehaviour exposing Notify(string), whose body performs no action.
 */
using UnityEngine;


public class ServerNotification : MonoBehaviour
{
	public ServerNotification ()
	{
	}

	public void Notify (string text)
	{
		
	}
}
