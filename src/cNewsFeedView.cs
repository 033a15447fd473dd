using UnityEngine;

[AddComponentMenu("Coin Castle/Views/cNewsFeedView")]
public class cNewsFeedView : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}


	// Update is called once per frame
	void Update()
	{
	}
}
