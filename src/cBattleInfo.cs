/*
 * Drives the battle info panel. Open fills the stake labels and resets the state. ToggleInfo
 * slides the holder to local Y 0 or −88 with 0.5 s tweens, and isSlidingInProgress blocks toggles
 * until SlidingEnd runs. The first toggle waits 6 s before sliding down, and Close stops any
 * pending slide-down coroutine.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class cBattleInfo : Singleton<cBattleInfo>
{
    public rBattleInfo rBattleInfo;
    private bool isSlidingInProgress;
    private cBattleInfo.State state;
    public Coroutine slideDownCoroutine;

    public cBattleInfo()
    {
    }

    public void Open(rBattleInfo rBattleInfo)
    {
        this.rBattleInfo = rBattleInfo;
        this.state = cBattleInfo.State.None;
        this.isSlidingInProgress = false;
        // The flee cost shows "0" until ExecuteAttackerTurn writes the real cost.
        rBattleInfo.fleeCostLbl.text = "0";
        rBattleInfo.coinsLbl.text = Singleton<cBattle>.Instance.battleData.BattleStake.Battle_Win_Coins.ToString();
        rBattleInfo.xpLbl.text = Singleton<cBattle>.Instance.battleData.BattleStake.Battle_Win_XP.ToString();
        rBattleInfo.honorPointsGainLbl.text = "+" + Singleton<cBattle>.Instance.battleData.BattleStake.HonourPtsGain.ToString();
        rBattleInfo.honorPointsLoseLbl.text = "-" + Singleton<cBattle>.Instance.battleData.BattleStake.HonourPtsLoss.ToString();
        if (Singleton<cTutorialNew>.Instance.IsTutorialMode())
        {
            rBattleInfo.downButton.GetComponent<UIButton>().enabled = false;
            rBattleInfo.upButton.GetComponent<UIButton>().enabled = false;
        }
    }

    public void Localize()
    {
        Singleton<cLocale>.Instance.SetLabelString("KEY_WIN", this.rBattleInfo.honorPointsGainTitleLbl);
        Singleton<cLocale>.Instance.SetLabelString("KEY_LOSE", this.rBattleInfo.honorPointsLoseTitleLbl);
        Singleton<cLocale>.Instance.SetLabelString("KEY_FLEE", this.rBattleInfo.fleeBtnLbl);
    }

    /// <summary>
    /// For example, the state None becomes Up and then slides down after 6 s, Up slides down at
    /// once, and Down slides up. isSlidingInProgress is set only once SlideDown's wait ends, so a
    /// toggle during the delay restarts the coroutine.
    /// </summary>
    public void ToggleInfo()
    {
        if (this.isSlidingInProgress)
        {
            return;
        }
        var num = 0f;
        if (this.state == cBattleInfo.State.None)
        {
            this.state = cBattleInfo.State.Up;
            num = 6f;
        }
        if (this.state == cBattleInfo.State.Down)
        {
            this.SlideUp();
            return;
        }
        if (this.slideDownCoroutine != null)
        {
            base.StopCoroutine(this.slideDownCoroutine);
        }
        this.slideDownCoroutine = base.StartCoroutine(this.SlideDown(num));
    }

    private void SlideUp()
    {
        this.state = cBattleInfo.State.Up;
        this.rBattleInfo.upButton.SetActive(false);
        this.rBattleInfo.downButton.SetActive(true);
        this.isSlidingInProgress = true;
        DOTween.Sequence().Append(this.rBattleInfo.holder.transform.DOLocalMoveY(0, 0.5f, false)).AppendCallback(SlidingEnd).Play();
    }

    private IEnumerator SlideDown(float delay)
    {
        yield return new WaitForSeconds(delay);
        this.isSlidingInProgress = true;
        this.state = cBattleInfo.State.Down;
        this.rBattleInfo.upButton.SetActive(true);
        this.rBattleInfo.downButton.SetActive(false);
        DOTween.Sequence().Append(this.rBattleInfo.holder.transform.DOLocalMoveY(-88, 0.5f, false)).AppendCallback(SlidingEnd).Play();
    }

    private void SlidingEnd()
    {
        this.isSlidingInProgress = false;
    }

    public void Close()
    {
        if (this.slideDownCoroutine != null)
        {
            base.StopCoroutine(this.slideDownCoroutine);
        }
    }
    
    private enum State
    {
        None,
        Up,
        Down
    }
}
