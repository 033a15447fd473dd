/*
 * Holds inspector-set references for the enemy panel, covering name, level, army, alliance, hero
 * texture, honor won or lost and XP, plus a hero id value. It has no logic.
 */
using UnityEngine;

public class rRaidsEnemy : MonoBehaviour
{
    public int heroId;
    public UILabel enemyName;
    public UILabel level;
    public UILabel army;
    public UILabel allianceNameLbl;
    public UITexture hero;

    public UILabel hpWin;
    public UILabel hpLose;
    public UILabel xp;

    public UISprite nameInfoHolder;

    public Transform honorPointImage;
    public Transform xpImage;
}
