/*
 * Creates a new GameObject named after T's full type name and returns a T added to it.
 */
using UnityEngine;

public class MonoBehaviourFactory
{
    public static T Create<T>() where T : MonoBehaviour
    {
		var go = new GameObject (typeof(T).FullName);
		return go.AddComponent<T> ();
    }	
}
