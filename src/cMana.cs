/*
 * Tracks mana counts for both sides and shows each count as a row of sprites, tweening a sprite to
 * white over 0.5 s when charged and to grey when spent. Init must run first: it caches the view
 * and seeds both counts from the players. The other methods index the sprite arrays by those
 * counts, so the sprites at indices below a side's count are the lit ones.
 */
using System.Linq;
using UnityEngine;
using DG.Tweening;
using DormeLix;

public class cMana : Singleton<cMana> 
{
	int attackerManaCharge;
	int defenderManaCharge;
	rMana rMana;

	public void Init()
	{
		rMana = Singleton<cBattleView>.Instance.rMana;
		attackerManaCharge = Singleton<cBattleView>.Instance.AttackerPlayer.Mana;
		defenderManaCharge = Singleton<cBattleView>.Instance.DefenderPlayer.Mana;
		InitManaSprite ();
	}

	void InitManaSprite()
	{
		for (int i = 0; i < rMana.myMana.Length && i < attackerManaCharge; i++) {
			ChargeMana (rMana.myMana [i]);
		}
		for (int i = 0; i < rMana.enemyMana.Length && i < defenderManaCharge; i++) {
			ChargeMana (rMana.enemyMana [i]);
		}
	}

	/// <summary>
	/// Acts only while a spell cast is flagged. It subtracts the attacker card's cost and greys
	/// every sprite from the new count up. Example: count 5 and cost 2 leave 3, and sprites 3 and
	/// up are greyed.
	/// </summary>
	public void ConsumeAttackerMana()
	{
		if (Singleton<cBattleAnimationWire>.Instance.castSpell) {

			int consumedMana = AttackerCard.hero.RequiredMana;
			attackerManaCharge -= consumedMana;
			for (int i = attackerManaCharge; i < rMana.myMana.Length; i++) {
				FuseMana (rMana.myMana [i]);
			}
		}
	}

	/// <summary>
	/// Takes the defender's new total rather than a cost, then greys the sprites from that total
	/// up.
	/// </summary>
	public void ConsumeDefenderMana (int newMana)
	{
		defenderManaCharge = newMana; 
		for (int i = defenderManaCharge; i < rMana.enemyMana.Length; i++) {
			FuseMana (rMana.enemyMana [i]);
		}
	}

	/// <summary>
	/// Adds one charge to a side, capped at that side's sprite count; at the cap nothing changes.
	/// </summary>
	void AddMana(bool isAttacker)
	{
		if (isAttacker) {
			if (attackerManaCharge < rMana.myMana.Length) {
				attackerManaCharge++;
				ChargeMana (rMana.myMana [attackerManaCharge-1]);
			}
			else {
				return;
			}
		} 
		if (!isAttacker) {
			if (defenderManaCharge < rMana.enemyMana.Length) {
				defenderManaCharge++;
				ChargeMana (rMana.enemyMana [defenderManaCharge-1]);
			} else {
				return;
			}
		}


	}

	public void AddMana ()
	{
		AddMana (true);
		AddMana (false);

	}

	void ChargeMana(GameObject mana)
	{
		UISprite sprite = mana.GetComponent<UISprite> ();
		var tween = DOTween.To(() => sprite.color, x => sprite.color = x, Color.white, 0.5f);

		DOTween.Sequence()
			.Append(tween)
			.Play();
	}

	void FuseMana(GameObject mana)
	{
		UISprite sprite = mana.GetComponent<UISprite> ();
		var tween = DOTween.To(() => sprite.color, x => sprite.color = x, Color.grey, 0.5f);

		DOTween.Sequence()
			.Append(tween)
			.Play();
	}

	mAnimatedCard AttackerCard
	{
		get{ return Singleton<cBattleSharedAnimations>.Instance.AttackerCard;} 
	}

	mAnimatedCard DefenderCard
	{
		get{ return Singleton<cBattleSharedAnimations>.Instance.DefenderCard;} 
	}
}
