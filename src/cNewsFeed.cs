using UnityEngine;

[AddComponentMenu("Coin Castle/Views/cNewsFeed")]
public class cNewsFeed : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}

	
	// Update is called once per frame
	void Update ()
	{
	}
}
