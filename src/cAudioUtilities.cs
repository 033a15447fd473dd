/*
 * Gives game code one named call per music track or sound effect, each forwarding to the cAudio
 * singleton with fixed keys from kAudio, so callers never pass group or playlist strings
 * themselves. Music calls all name the same playlist controller and differ only by playlist. Sound
 * calls name a group and, for hero slashes, battle skills and intro screens, a variation within
 * it. A few sounds have matching stop or fade calls. FadeBgmToVolumeIfEnabled checks the player's
 * music setting in cData before it fades.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using DarkTonic.MasterAudio;

/// <summary>
/// Has no fields; every method reads only kAudio constants and, in one case, the cData music flag,
/// so calls here don't depend on one another beyond pairing a stop or fade with an earlier play.
/// </summary>
public class cAudioUtilities : Singleton<cAudioUtilities>
{
	#region public methods (BGM)

	/// <summary>
	/// The nine PlayBgm methods differ only in the playlist name they pass; what happens to music
	/// already playing is decided inside cAudio.PlayBgm.
	/// </summary>
	public void PlayBgmAltar()
	{
		Singleton<cAudio>.Instance.PlayBgm( kAudio.PLAYLIST_CONTROLLER_BGM, kAudio.PLAYLIST_ALTAR );
	}

	public void PlayBgmBattle()
	{
		Singleton<cAudio>.Instance.PlayBgm( kAudio.PLAYLIST_CONTROLLER_BGM, kAudio.PLAYLIST_BATTLE );
	}

	public void PlayBgmIsomap()
	{
		Singleton<cAudio>.Instance.PlayBgm( kAudio.PLAYLIST_CONTROLLER_BGM, kAudio.PLAYLIST_ISOMAP );
	}

	public void PlayBgmLoading()
	{
		Singleton<cAudio>.Instance.PlayBgm( kAudio.PLAYLIST_CONTROLLER_BGM, kAudio.PLAYLIST_LOADING );
	}

	public void PlayBgmQuest()
	{
		Singleton<cAudio>.Instance.PlayBgm( kAudio.PLAYLIST_CONTROLLER_BGM, kAudio.PLAYLIST_QUEST );
	}

	public void PlayBgmRaid()
	{
		Singleton<cAudio>.Instance.PlayBgm( kAudio.PLAYLIST_CONTROLLER_BGM, kAudio.PLAYLIST_RAID );
	}

	public void PlayBgmLeaderboard()
	{
		Singleton<cAudio>.Instance.PlayBgm( kAudio.PLAYLIST_CONTROLLER_BGM, kAudio.PLAYLIST_LEADERBOARDS );
	}

	public void PlayBgmAlliances()
	{
		Singleton<cAudio>.Instance.PlayBgm( kAudio.PLAYLIST_CONTROLLER_BGM, kAudio.PLAYLIST_ALLIANCES );
	}

	public void PlayBgmItemPack()
	{
		Singleton<cAudio>.Instance.PlayBgm( kAudio.PLAYLIST_CONTROLLER_BGM, kAudio.PLAYLIST_ITEM_PACK );
	}


	/// <summary>
	/// Takes only the controller name and no playlist, so the stop is not tied to whichever
	/// playlist was started.
	/// </summary>
	public void StopBgm()
	{
		Singleton<cAudio>.Instance.StopBgm( kAudio.PLAYLIST_CONTROLLER_BGM );
	}


	/// <summary>
	/// When IsMusicEnable is false the fade is skipped entirely, so a fade can't change the music
	/// volume while the setting is off. Unlike FadeBgmToVolume it takes no callback, so nothing is
	/// notified in either case.
	/// </summary>
	public void FadeBgmToVolumeIfEnabled( float targetVolume, float duration )
	{
		// The flag is read on every call, so changing the setting takes effect on the next fade;
		// nothing is cached here.
		if( Singleton<cData>.Instance.GameData.IsMusicEnable == true )
		{
			FadeBgmToVolume( targetVolume, duration );
		}
	}

	/// <summary>
	/// This fade is ungated: targetVolume, duration and the optional callback go to
	/// cAudio.FadeBgmToVolume unchanged, and a null callback is passed on as null.
	/// </summary>
	public void FadeBgmToVolume( float targetVolume, float duration, Action callback = null )
	{
		Singleton<cAudio>.Instance.FadeBgmToVolume( kAudio.PLAYLIST_CONTROLLER_BGM, targetVolume, duration, callback );
	}

	#endregion


	#region public methods (SFX)

	/// <summary>
	/// Plays through a coroutine instead of directly, so the press sound is deferred by one frame
	/// rather than played inside the caller's frame.
	/// </summary>
	public void PlaySfxButtonPress()
	{
		StartCoroutine( PlaySfxButtonPressCoroutine() );
	}

	/// <summary>
	/// This is public, so a caller can also start it or yield on it directly; yield return null
	/// waits one frame before the group plays.
	/// </summary>
	public IEnumerator PlaySfxButtonPressCoroutine()
	{
		yield return null;	// for inactive uibutton
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_BUTTON_PRESS );
	}

	/// <summary>
	/// Calls that pass a single argument give only the group name and leave delay, variation and
	/// callback to cAudio.
	/// </summary>
	public void PlaySfxCoins()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_COINS );
	}

	public void PlaySfxStamp()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_STAMP );
	}

	public void PlaySfxTutorialCompleted()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_TUTORIAL_COMPLETED );
	}

	/// <summary>
	/// This group has a matching StopSfxPotionDrink.
	/// </summary>
	public void PlaySfxPotionDrink()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_POTION_DRINK );
	}

	public void PlaySfxGiftSent()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_GIFT_SENT );
	}

	public void PlaySfxAnnouncement()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_ANNOUNCEMENT );
	}

	public void PlaySfxNotification()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_NOTIFICATION );
	}

	public void PlaySfxBuySoldier()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_BUY_SOLDIER );
	}

	public void PlaySfxUserLevelUp()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_USER_LEVEL_UP );
	}

	public void PlaySfxMailSent()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_MAIL_SENT );
	}

	public void PlaySfxDoQuest()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_DO_QUEST );
	}

	public void PlaySfxMissionMastered()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_MISSION_MASTERED );
	}

	/// <summary>
	/// Footsteps can be cut off with StopSfxFootsteps.
	/// </summary>
	public void PlaySfxFootsteps()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_FOOTSTEPS );
	}

	public void PlaySfxDailyBonus()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_DAILY_BONUS );
	}

	public void PlaySfxVaultTransaction()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_VAULT_TRANSACTION );
	}

	public void PlaySfxGoalComplete()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_GOAL_COMPLETION );
	}

	public void PlaySfxOpenGift()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_OPEN_GIFT );
	}

	public void PlaySfxQuestAttempt()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_QUEST_ATTEMPT );
	}

	public void PlaySfxQuestChestFall()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_QUEST_CHEST_FALL );
	}

	public void PlaySfxQuestChestDrop()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_QUEST_CHEST_DROP );
	}

	public void PlaySfxQuestCoinBag()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_QUEST_COIN_BAG );
	}

	public void PlaySfxQuestGetHero()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_QUEST_GET_HERO );
	}

	public void PlaySfxHubCompletion()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_HUB_COMPLETION );
	}

	public void PlaySfxHubCompletionRewardGem()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_HUB_COMPLETION_REWARD_GEMS );
	}

	public void PlaySfxHubCompletionRewardItem()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_HUB_COMPLETION_REWARD_ITEM );
	}

	public void PlaySfxFarming()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_FARMING );
	}

	public void PlaySfxReviveFarm()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_REVIVE_FARM );
	}

	public void PlaySfxChampionSelection()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_CHAMPION_SELECTION );
	}

	public void PlaySfxEnhanceStep1()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_ENHANCE_STEP_1 );
	}

	public void PlaySfxEnhanceStep2()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_ENHANCE_STEP_2 );
	}

	public void PlaySfxEnhancement()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_ENHANCEMENT );
	}

	public void PlaySfxCardSwoosh()
	{
		// Stopping the group first cuts off a swoosh that is still sounding before the new one
		// starts. This is the only play method here that stops its own group before playing it.
		Singleton<cAudio>.Instance.StopSfx( kAudio.GROUP_CARD_SWOOSH );
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_CARD_SWOOSH );
	}

	public void PlaySfxEvolveStep1()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_EVOLVE_STEP_1 );
	}

	public void PlaySfxEvolveStep2()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_EVOLVE_STEP_2 );
	}

	public void PlaySfxEvolutionResult()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_EVOLUTION_RESULT );
	}

	public void PlaySfxSummon()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_SUMMMON );
	}

	/// <summary>
	/// This group can also be faded with FadeSfxSummonAmbienceToVolume and stopped with
	/// StopSfxSummonAmbience; it is the only SFX group with a fade call.
	/// </summary>
	public void PlaySfxSummonAmbience()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_SUMMON_AMBIENCE );
	}

	public void PlaySfxSummonChestOpen()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_SUMMON_CHEST_OPEN );
	}

	public void PlaySfxSummonSlideIn()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_SUMMON_SLIDE_IN );
	}

	public void PlaySfxSummonCardAbsorb()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_SUMMON_CARD_ABSORB );
	}

	public void PlaySfxSummonCardDetailOpen()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_SUMMON_CARD_DETAIL_OPEN );
	}

	public void PlaySfxSummonChestClick()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_SUMMON_CHEST_CLICK );
	}

	/// <summary>
	/// Uses GROUP_BATTLE_CARD_SWOOSH, a different group from PlaySfxCardSwoosh, and does not stop
	/// the group before playing.
	/// </summary>
	public void PlaySfxBattleCardSwoosh()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_BATTLE_CARD_SWOOSH );
	}

	public void PlaySfxBattleCardScale()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_BATTLE_CARD_SCALE );
	}

	public void PlaySfxBattleLoss()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_BATTLE_LOSS );
	}

	public void PlaySfxBattleWin()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_BATTLE_WIN );
	}

	public void PlaySfxBattleArmySlash()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_BATTLE_ARMY_SLASH );
	}

	public void PlaySfxBattleMyTurn()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_BATTLE_MY_TURN );
	}

	public void PlaySfxBattleEnemyTurn()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_BATTLE_ENEMY_TURN );
	}

	public void PlaySfxBattleArmySlashEcho()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_BATTLE_ARMY_SLASH_ECHO );
	}

	public void PlaySfxBattleDefend()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_BATTLE_DEFEND );
	}

	public void PlaySfxBattleDefendEcho()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_BATTLE_DEFEND_ECHO );
	}

	/// <summary>
	/// The four slash methods share GROUP_BATTLE_HERO_SLASHES and pick a named variation. The 0 is
	/// the start delay, the same slot PlaySfxIntroStory fills with 0.5, so these add no delay.
	/// </summary>
	public void PlaySfxBattleArcaneSlash()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_BATTLE_HERO_SLASHES, 0, kAudio.VARIATION_BATTLE_SLASH_ARCANE );
	}

	public void PlaySfxBattleFireSlash()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_BATTLE_HERO_SLASHES, 0, kAudio.VARIATION_BATTLE_SLASH_FIRE );
	}

	public void PlaySfxBattleStrengthSlash()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_BATTLE_HERO_SLASHES, 0, kAudio.VARIATION_BATTLE_SLASH_STRENGTH );
	}

	public void PlaySfxBattleIceSlash()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_BATTLE_HERO_SLASHES, 0, kAudio.VARIATION_BATTLE_SLASH_ICE );
	}

	/// <summary>
	/// Skill sounds share GROUP_BATTLE_SKILL and select the skill by a variation name from kAudio's
	/// battle skill region.
	/// </summary>
	public void PlaySfxBattleSkillBladeFury()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_BATTLE_SKILL, 0, kAudio.VARIATION_BATTLE_SKILL_BLADE_FURY );
	}

	public void PlaySfxBattleSkillBuffProc()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_BATTLE_SKILL, 0, kAudio.VARIATION_BATTLE_SKILL_BUFF_PROC );
	}

	/// <summary>
	/// Unlike its neighbours, this method targets GROUP_BATTLE_SKILL_PROC, whose string equals
	/// VARIATION_BATTLE_SKILL_PROC, while PlaySfxBattleSkillBuffProc stays in GROUP_BATTLE_SKILL.
	/// </summary>
	public void PlaySfxBattleSkillProc()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_BATTLE_SKILL_PROC, 0, kAudio.VARIATION_BATTLE_SKILL_PROC );
	}

	public void PlaySfxBattleSkillCripple()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_BATTLE_SKILL, 0, kAudio.VARIATION_BATTLE_SKILL_CRIPPLE );
	}

	public void PlaySfxBattleSkillFatalWind()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_BATTLE_SKILL, 0, kAudio.VARIATION_BATTLE_SKILL_FATAL_WIND );
	}

	public void PlaySfxBattleSkillFireLust()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_BATTLE_SKILL, 0, kAudio.VARIATION_BATTLE_SKILL_FIRE_LUST );
	}

	public void PlaySfxBattleSkillFireStrike()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_BATTLE_SKILL, 0, kAudio.VARIATION_BATTLE_SKILL_FIRE_STRIKE );
	}

	public void PlaySfxBattleSkillFrostBite()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_BATTLE_SKILL, 0, kAudio.VARIATION_BATTLE_SKILL_FROST_BITE );
	}

	public void PlaySfxBattleSkillHealingWave()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_BATTLE_SKILL, 0, kAudio.VARIATION_BATTLE_SKILL_HEALING_WAVE );
	}

	public void PlaySfxBattleSkillHellFire()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_BATTLE_SKILL, 0, kAudio.VARIATION_BATTLE_SKILL_HELL_FIRE );
	}

	public void PlaySfxBattleSkillHeroicStrike()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_BATTLE_SKILL, 0, kAudio.VARIATION_BATTLE_SKILL_HEROIC_STRIKE );
	}

	public void PlaySfxBattleSkillIceStorm()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_BATTLE_SKILL, 0, kAudio.VARIATION_BATTLE_SKILL_ICE_STORM );
	}

	public void PlaySfxBattleSkillLifeSteal()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_BATTLE_SKILL, 0, kAudio.VARIATION_BATTLE_SKILL_LIFE_STEAL );
	}

	public void PlaySfxBlob()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_BLOB );
	}

	public void PlaySfxAllianceCreated()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_ALLIACNE_JOINED );
	}

	public void PlaySfxAllianceJoined()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_ALLIACNE_JOINED );
	}

	/// <summary>
	/// Stone grind has its own stop call, StopSfxStoneGrind, placed next to this method rather than
	/// in the stop region.
	/// </summary>
	public void PlaySfxStoneGrind()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_RAIDS_STONE_GRIND );
	}

	public void StopSfxStoneGrind()
	{
		Singleton<cAudio>.Instance.StopSfx( kAudio.GROUP_RAIDS_STONE_GRIND );
	}

	public void PlaySfxWheelLock()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_RAIDS_WHEEL_LOCK );
	}

	public void PlaySfxSearchComplete()
	{
		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_RAIDS_SEARCH_COMPLETE );
	}

	#endregion


	#region public methods (SFX/Tutorial)

	/// <summary>
	/// screenIndex is a zero-based index into kAudio.VARIATION_INTRO_SCREENS, which is declared
	/// with six entries, so 0 to 5 are valid. Any other value throws IndexOutOfRangeException
	/// before cAudio is reached. For example, screenIndex 0 plays IntroScreen1. The finished-sound
	/// callback is passed on so a caller can react when the clip ends.
	/// </summary>
	public void PlaySfxIntroStory( int screenIndex, MasterAudio.SoundGroupVariation.SoundFinishedEventHandler callback = null )
	{
		const float startDelay = 0.5f;      // to have a margin for "screen transition out" sfx

		Singleton<cAudio>.Instance.PlaySfx( kAudio.GROUP_INTRO_STORY, startDelay, kAudio.VARIATION_INTRO_SCREENS[screenIndex], callback );
	}

	public void PlaySfxTutorialAssistantIntro( MasterAudio.SoundGroupVariation.SoundFinishedEventHandler callback = null )
	{
	}

	public void PlaySfxTutorialWarIsComing( MasterAudio.SoundGroupVariation.SoundFinishedEventHandler callback = null )
	{
	}

	public void PlaySfxTutorialPlantCrop( MasterAudio.SoundGroupVariation.SoundFinishedEventHandler callback = null )
	{
	}

	public void PlaySfxTutorialCropPlanted( MasterAudio.SoundGroupVariation.SoundFinishedEventHandler callback = null )
	{
	}

	public void PlaySfxTutorialCollectCoins( MasterAudio.SoundGroupVariation.SoundFinishedEventHandler callback = null )
	{
	}

	public void PlaySfxTutorialSelectSoldier( MasterAudio.SoundGroupVariation.SoundFinishedEventHandler callback = null )
	{
	}

	public void PlaySfxTutorialSelectWeapon( MasterAudio.SoundGroupVariation.SoundFinishedEventHandler callback = null )
	{
	}

	public void PlaySfxTutorialSelectQuest( MasterAudio.SoundGroupVariation.SoundFinishedEventHandler callback = null )
	{
	}

	public void PlaySfxTutorialGoToAltar( MasterAudio.SoundGroupVariation.SoundFinishedEventHandler callback = null )
	{
	}

	public void PlaySfxTutorialAssignChampion( MasterAudio.SoundGroupVariation.SoundFinishedEventHandler callback = null )
	{
	}

	public void PlaySfxTutorialCloseAltar( MasterAudio.SoundGroupVariation.SoundFinishedEventHandler callback = null )
	{
	}

	public void PlaySfxTutorialAttack( MasterAudio.SoundGroupVariation.SoundFinishedEventHandler callback = null )
	{
	}

	public void PlaySfxTutorialScout( MasterAudio.SoundGroupVariation.SoundFinishedEventHandler callback = null )
	{
	}

	public void PlaySfxTutorialBattle( MasterAudio.SoundGroupVariation.SoundFinishedEventHandler callback = null )
	{
	}

	public void PlaySfxTutorialBattleComplete( MasterAudio.SoundGroupVariation.SoundFinishedEventHandler callback = null )
	{
	}

	public void PlaySfxTutorial( string variation, MasterAudio.SoundGroupVariation.SoundFinishedEventHandler callback = null )
	{
	}

	#endregion


	#region public methods (SFX/Stop)

	/// <summary>
	/// Four of the stop calls in this region stop a group: summon ambience, footsteps, potion drink
	/// and intro story. The card swoosh stop happens inside PlaySfxCardSwoosh.
	/// </summary>
	public void StopSfxSummonAmbience()
	{
		Singleton<cAudio>.Instance.StopSfx( kAudio.GROUP_SUMMON_AMBIENCE );
	}

	public void StopSfxFootsteps()
	{
		Singleton<cAudio>.Instance.StopSfx( kAudio.GROUP_FOOTSTEPS );
	}

	public void StopSfxPotionDrink()
	{
		Singleton<cAudio>.Instance.StopSfx( kAudio.GROUP_POTION_DRINK );
	}

	/// <summary>
	/// Stops the whole intro group, so it ends whichever IntroScreen variation PlaySfxIntroStory
	/// started, without needing the screen index.
	/// </summary>
	public void StopSfxIntroStory()
	{
		Singleton<cAudio>.Instance.StopSfx( kAudio.GROUP_INTRO_STORY );
	}

	public void StopSfxTutorial()
	{
	}

	#endregion


	#region public methods (SFX/Fade)

	/// <summary>
	/// The target volume, duration and optional callback pass unchanged to cAudio.FadeSfxToVolume
	/// for the summon ambience group.
	/// </summary>
	public void FadeSfxSummonAmbienceToVolume( float targetVolume, float duration, Action callback = null )
	{
		Singleton<cAudio>.Instance.FadeSfxToVolume( kAudio.GROUP_SUMMON_AMBIENCE, targetVolume, duration, callback );
	}

	#endregion
}
