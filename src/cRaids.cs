/*
 * Coordinates the raid screen by calling into the raids view, server, audio, battle and view-stack
 * singletons. Open sets isOpen, and both ShowRaids and the main body of Close depend on that flag,
 * so Open must come first. StartScan checks and sets the view's scanningInProgress flag, requests
 * the raid list, runs the view's scanning coroutine on this component and starts the medallion
 * animation. Close stops that coroutine, then uses its two flags to decide whether to pop the view
 * and whether to switch the music before closing the view.
 */
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine;
using I2.Loc;
using UnityEngine.Events;
public class cRaids: Singleton<cRaids>
{
    #region Variables
    public bool isOpen = false;
    public Coroutine scanningEnemyCoroutine;
    public bool isBattleWon = false;

    public string playerToAttack = string.Empty;
    #endregion

    #region Open
    /// <summary>
    /// Opens the view on the given tab, Raids by default, and sets the flag that ShowRaids and
    /// Close check.
    /// </summary>
    public void Open(cRaidsView.OpenTab tab = cRaidsView.OpenTab.Raids)
    {
        Singleton<cRaidsView>.Instance.Open(tab);
        isOpen = true;
    }
    /// <summary>
    /// Shows the raids screen.
    /// </summary>
    public void ShowRaids()
    {
        // Until Open has been called, this does nothing.
        if (!isOpen)
            return;
        Singleton<cAudioUtilities>.Instance.PlayBgmRaid();
        Singleton<cRaidsView>.Instance.EnableRaidsView();
        // The stamp follows isBattleWon, which this class never sets.
        Singleton<cRaidsView>.Instance.StampHeroCard(isBattleWon);
        Singleton<cChat>.Instance.HideChatPanel();
    }

    #endregion

    #region Scan
    /// <summary>
    /// To start scanning
    /// </summary>
    public void StartScan()
    {
        // The view's flag blocks a second scan while one is running; this method sets it but never
        // clears it.
        if (Singleton<cRaidsView>.Instance.scanningInProgress)
            return;
        Singleton<cRaidsView>.Instance.scanningInProgress = true;
        Singleton<cRaidsView>.Instance.ResetStamp();
        GetRaidList();
        // The coroutine runs on this component, so its handle is kept for Close to stop.
        scanningEnemyCoroutine = StartCoroutine(Singleton<cRaidsView>.Instance.ScanningEnemy());
        Singleton<cRaidsCircleAnimations>.Instance.StartCircularAnimation();
    }
    #endregion

    #region Click Events
    /// <summary>
    /// OnClick of get raid list
    /// </summary>
    public void GetRaidList()
    {
        Singleton<cRaidsServer>.Instance.GetRaidList();
    }

    public void AttackBtnClicked()
    {
        // Attacks whichever name was last stored in playerToAttack, passing this class's runtime
        // type along.
        Singleton<cBattle>.Instance.PerformBattle(playerToAttack, Singleton<cRaids>.Instance.GetType());
    }

    public void ScoutBtnClicked(string userName)
    {
        Singleton<cIso>.Instance.GetUserInventory(userName);
    }
    #endregion

    #region Update Hud
    public void UpdateHud()
    {
        Singleton<cRaidsView>.Instance.UpdateHud();
    }
    #endregion

    #region Close
    /// <summary>
    /// For Back button Close the raids
    /// </summary>
    public void CloseForBackButton()
    {
        // With both flags false, the view is popped from the stack at once and the isomap music
        // plays.
        Close(false, false);
    }
    public void PopRaidsViewFromViewStack()
    {
        Singleton<cViewStack>.Instance.PopView(Singleton<cRaidsView>.Instance.rRaidsView.gameObject);
    }
    public void LeaderboardClicked()
    {
        Singleton<cLeaderboard>.Instance.Open(true, false);
    }
    public void Close(bool preserveRaidList, bool delayClose)
    {
        // This happens before the isOpen check, so the scan coroutine is stopped even when the
        // screen is already closed.
        if (scanningEnemyCoroutine != null)
            StopCoroutine(scanningEnemyCoroutine);

        if (!isOpen)
            return;

        isOpen = false;

        // When delayed, the view stays on the stack until PopRaidsViewFromViewStack is called
        // separately.
        if (!delayClose)
        {
            PopRaidsViewFromViewStack();
        }

        // Preserving the list also keeps the current music.
        if (!preserveRaidList)
        {
            Singleton<cAudioUtilities>.Instance.PlayBgmIsomap();
        }

        Singleton<cRaidsView>.Instance.Close();
    }
    #endregion
}
