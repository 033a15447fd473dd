/// <summary>
/// Champion slot numbers, shared with ChampionType and the server's slot ids.
/// </summary>
public partial class kAltarOfHeroes
{
	public const int
	LEADER = 1,
	LEFT_HAND = 2,
	RIGHT_HAND = 3;
}
