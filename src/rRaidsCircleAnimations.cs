/*
 * Holds inspector-set references for the scan circle: glows, gems, sparks, labels, the scan
 * button, and ON and OFF variants of the gates and large gem. It has no methods of its own.
 */
using UnityEngine;
using DG.Tweening;

public class rRaidsCircleAnimations : MonoBehaviour
{
    public UISprite blueGlow;
    public UISprite innerblueGlow;
    public Transform innerGoldenCircle;
    public Transform leftLargeGem;
    public Transform rightLargeGem;
    public GameObject gatesON;
    public GameObject gatesOFF;
    public GameObject largeGemON;
    public GameObject largeGemOFF;
    public UIButton scanBtn;
    public UILabel searching;
    public UILabel matchFound;
    public UILabel scan;
    public GameObject sparkEffect;
    public GameObject medallion;
    public Transform sparkLeft;
    public Transform sparkRight;
}
