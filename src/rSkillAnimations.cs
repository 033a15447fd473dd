/*
 * Holds serialized references to effect objects and sprites for battle skill animations, with no
 * logic of its own. Within each skill, fields are grouped into an attacking group and, for most
 * skills, a defending group.
 */
using UnityEngine;

public class rSkillAnimations : MonoBehaviour {
	#region Fire Attacks

	#region Attacking

	public GameObject fireStrike;

	#endregion Attacking

	#region Defending

	/// <summary>
	/// Defending-group effect paired with fireStrike in the attacking group; the frost, heroic
	/// strike and cripple groups follow the same pattern.
	/// </summary>
	public GameObject fireStrike_exploding;

	#endregion Defending

	#endregion Fire Attacks

	#region Frost Frenzy

	#region Attacking

	public GameObject frostFrenzy;

	#endregion Attacking

	#region Defending

	public GameObject frostFrenzy_exploding;

	#endregion Defending

	#endregion Frost Frenzy

	#region Heroic Strike

	#region Attacking

	public GameObject heroicStrike;

	#endregion Attacking

	#region Defending

	public GameObject heroicStrike_exploding;

	#endregion Defending

	#endregion Heroic Strike

	#region Ice Attacks

	#region Frost Bite

	#region Attacking

	public GameObject frostBite;

	#endregion Attacking

	#region Defending

	public GameObject frostBite_explosion;
	/// <summary>
	/// Frost Bite's defending group also holds a UISprite, as Cripple's does.
	/// </summary>
	public UISprite	 frostBite_IceSprite;

	#endregion Defending

	#endregion Frost Bite

	#region Cripple

	#region Attacking

	public GameObject crippleEffect;

	#endregion Attacking

	#region Defending

	public GameObject cripple_explosion;
	public UISprite cripple_sprite;

	#endregion Defending

	#endregion Cripple

	#endregion Ice Attacks

	#region Lust

	#region Fire Lust

	#region Attacking

	/// <summary>
	/// Fire Lust and Life Steal keep one trail object and one effect object per side, with the
	/// _Attacker and _Defender suffixes naming the side.
	/// </summary>
	public GameObject fireLustTrail_Attacker;
	public GameObject fireLustTrail_Defender;
	public GameObject fireLustBall_Attacker;
	public GameObject fireLustBall_Defender;

	#endregion Attacking

	#region Defending

	public GameObject fireLust_Absorb;
	public GameObject fireLust_FireStrike;

	#endregion Defending

	#endregion Fire Lust

	#region Life Steal

	#region Attacking

	public GameObject lifeStealTrail_Attacker;
	public GameObject lifeStealTrail_Defender;
	public GameObject lifeSteal_Attacker;
	public GameObject lifeSteal_Defender;

	#endregion Attacking

	#region Defending

	public GameObject lifeSteal_Absorb;

	#endregion Defending

	#endregion Life Steal

	#endregion Lust

	#region Hell Fire

	#region Attacking

	/// <summary>
	/// Hell Fire, Healing Wave and Fatal Wind have only an attacking group.
	/// </summary>
	public GameObject hellFire;

	#endregion Attacking

	#endregion Hell Fire

	#region Healing Wave

	#region Attacking

	public GameObject healingWave;

	#endregion Attacking

	#endregion

	#region Ice Storm

	#region Attacking

	/// <summary>
	/// Ice Storm splits by side instead, with one object for the attacker and one for the defender.
	/// </summary>
	public GameObject iceStorm_attacker;

	#endregion Attacking

	#region Defending

	public GameObject iceStorm_defender;

	#endregion Defending

	#endregion

	#region Fatal Wind

	#region Attacking

	public GameObject fatalWind;

	#endregion Attacking

	#endregion Fatal Wind

	#region Blades

	#region Attacking

	/// <summary>
	/// Blades uses one parent object and a separate UISprite for each blade; its defending group is
	/// empty.
	/// </summary>
	public GameObject blades;
	public UISprite bladeL;
	public UISprite bladeR;

	#endregion Attacking

	#region Defending
	#endregion Defending

	#endregion Blades

	#region Slashing

	#region Attacking

	/// <summary>
	/// Slashing has a single attacking effect object.
	/// </summary>
	public GameObject slash;

	#endregion Attacking

	#endregion Slashing
}
