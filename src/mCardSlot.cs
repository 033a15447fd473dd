/*
 * Stores one hero card position on the board: the hero in it, its UI texture, a name, used and
 * shattered flags, and an mAnimatedCard built only when needed. SetAnimCard builds that card from
 * HeroCard's transform and its parent, so HeroCard must be assigned before the call. ResetAnimCard
 * drops it, and the next SetAnimCard builds a new one.
 */
using UnityEngine;

public class mCardSlot
{
    private mHero battleHero;
    private UITexture heroCard ;
    private bool isUsed ;
    private bool isShattered ;
    private mAnimatedCard animCard ;
    private string name;

    public mCardSlot(mHero hero,bool used,string name)
    {
        this.name = name;
        isShattered = false;
        battleHero = hero;
        isUsed = used;
        animCard = null;
    }

    public UITexture HeroCard
    {
        get { return heroCard; }
        set { heroCard = value; }
    }
    
    public bool IsShattered
    {
        get { return isShattered; }
        set { isShattered = value; }
    }

    public mAnimatedCard AnimCard
    {
        get { return animCard; }
    }

    public void SetAnimCard()
    {
        // Later calls keep the first instance. Changing HeroCard or BattleHero afterwards has no
        // effect on it until ResetAnimCard is called.
        if (animCard == null)
        {
            this.animCard = new mAnimatedCard();
            this.animCard.tex = HeroCard;
            this.animCard.card = this.HeroCard.gameObject.transform;
            this.animCard.parent = this.animCard.card.parent.transform;
            this.animCard.hero = this.BattleHero;


        }
    }

    public void ResetAnimCard()
    {
        this.animCard = null;
    }
    public mHero BattleHero
    {
        get { return battleHero; }
        set { battleHero = value; }
    }

    public bool IsUsed
    {
        get { return isUsed; }
        set { isUsed = value; }
    }

    public string Name
    {
        get { return name; }
        set { name = value; }
    }    
}
