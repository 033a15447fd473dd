/// <summary>
/// Hero rarity, the same numbers as a hero's Grade.
/// </summary>
public enum RarityLevel
{
    Common = 1,
    Uncommon = 2,
    Rare = 3,
    Epic = 4,
    Legendary = 5
}
