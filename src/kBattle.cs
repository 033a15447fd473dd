/// <summary>
/// Shared string constants for battle code: attack-type names, slot names and IDs for glow tweens.
/// </summary>
public class kBattle
{
    public const string ARMY_ATTACK = "army";
    public const string HERO_ATTACK = "hero";
    public const string LeaderSlot = "LeaderSlot";
    public const string RHandSlot = "RHandSlot";
    public const string LHandSlot = "LHandSlot";
    public const string ENEMY_HERO_GLOW_TWEEN_ID = "ENEMY_HERO_GLOW_TWEEN_ID";
    public const string HERO_GLOW_TWEEN_ID = "HERO_GLOW_TWEEN_ID";
    public const string ARMY_GLOW_TWEEN_ID = "ARMY_GLOW_TWEEN_ID";
}
