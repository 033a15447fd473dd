using UnityEngine;

public class rRarityNameCell : MonoBehaviour // Class holding all references, NEVER define methods here
{
    public UILabel rarityName;
    public UISprite rarityBackground;
    public GameObject championTag;
    public UILabel championTagLabel;
}
