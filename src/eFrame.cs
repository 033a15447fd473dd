/*
 * The frame collapse toggle is forwarded to cFramesView; the handlers for the attacker and
 * defender slots have empty bodies, so clicks on them do nothing.
 */
using UnityEngine;

public class eFrame : MonoBehaviour
{
	public void ToggleCollapse()
	{
		Singleton<cFramesView>.Instance.ToggleFrameState();
	}

	public void AttackerLGuard()
	{
	}

	public void AttackerLHand() 
	{
	}

	public void AttackerLeader()
	{
	}

	public void AttackerRHand()
	{
	}

	public void AttackerRGuard()
	{
	}

	public void DefenderLGuard()
	{
	}

	public void DefenderLHand()
	{
	}

	public void DefenderLeader()
	{
	}

	public void DefenderRHand()
	{
	}

	public void DefenderRGuard()
	{
	}
}
