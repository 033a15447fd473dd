using UnityEngine;

/// <summary>
/// The game's controllers: one component per class, found in the scene or made on first use on an
/// object named "(singleton) ..." (eAppState.PreLaunched destroys those at launch).
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			// Unity's null: a destroyed instance is looked up or made again.
			if (instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T));
				if (instance == null)
				{
					GameObject singleton = new GameObject("(singleton) " + typeof(T).ToString());
					instance = singleton.AddComponent<T>();
					DontDestroyOnLoad(singleton);
				}
			}
			return instance;
		}
	}
}
