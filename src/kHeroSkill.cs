/// <summary>
/// Numeric skill ids, six per element in consecutive blocks: fire 1 to 6, ice 7 to 12, arcane 13 to
/// 18, strength 19 to 24, and the guardian's Purity at 25. The sixth id of each block is its TestOf
/// skill, so an element's skills are the six ids starting at 6 × (order − 1) + 1.
/// </summary>
public class kHeroSkill
{
	// Fire Hero
	public const int FireStrike 	= 1;
	public const int FlamingWeapons = 2;
	public const int BurningTouch 	= 3;
	public const int FireLust 		= 4;
	public const int Hellfire 		= 5;
	public const int TestOfFire		= 6;

	// Ice Hero
	public const int FrostArmor		= 7;
	public const int FrostShield 	= 8;
	public const int FrostFrenzy	= 9;
	public const int IceStorm 		= 10;
	public const int Frostbite		= 11;
	public const int TestOfFrost	= 12;

	// Arcane Hero
	public const int Fear			= 13;
	public const int ShadowWord		= 14;
	public const int Cripple		= 15;
	public const int Lifesteal		= 16;
	public const int FatalWind		= 17;
	public const int TestOfMagic	= 18;

	// Strength Hero
	public const int HeroicStrike	= 19;
	public const int BattleShout	= 20;
	public const int HealingWave	= 21;
	public const int HeroesCall		= 22;
	public const int BladeFury		= 23;
	public const int TestOfStrength	= 24;

	// Guardian skill
	public const int Purity 		= 25;
}
