/*
 * Empty component with no fields or behaviour.
 */
using UnityEngine;

[AddComponentMenu("Coin Castle/Prefabs/rNewsFeed")]
public class rNewsFeed : MonoBehaviour
{

}
