/// <summary>
/// The three champion classes; each value is also the slot it holds (1 leader, 2 left hand,
/// 3 right hand).
/// </summary>
public enum ChampionType
{
    Paladin = 1,
    ArcaneMage = 2,
    Cleric = 3
}
