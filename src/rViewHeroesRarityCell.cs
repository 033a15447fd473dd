/*
 * Holds a list of hero card objects for a rarity header cell in the heroes dialog.
 */
using UnityEngine;
using System.Collections.Generic;

public class rViewHeroesRarityCell: MonoBehaviour 
{
    public List<GameObject> heroCards;

}
