using UnityEngine;

[AddComponentMenu("Coin Castle/Events/eNewsFeed")]
public class eNewsFeed : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
}
