/*
 * Public references for one champion card: its slot type number, the assigned hero, and the
 * sprites, textures, labels and mask shader that draw it. eChampionCard reads championType from
 * this card.
 */
using UnityEngine;

public class rChampionCard : MonoBehaviour 
{

	public int championType;
	public mHero champion;
	public UISprite orderIcon;
	public UISprite cardFrame;
	public UISprite championSlotBackground;
	public UISprite defaultChampionImage;
	public UITexture championImage;
	public UITexture shine;
	public UITexture shineMask;
	public UILabel championNameLabel;
	public UILabel championTypeLabel;
	public UILabel assignLabel;
	public UISprite championNamePlaceholder;
	public UISprite attackDefensePlaceholder;
	public UISprite skillTypeGlow;
	public UILabel attackLabel;
	public UILabel defenseLabel;
	public UILabel skillLabel;
	public Shader maskShader;

	protected rChampionCard() {}
}
