/*
 * Drives the host's text commands against a launched game and checks labels, components and
 * printed output: a bracketed number picks among same-named siblings, slide sets a slider's
 * position, and typed text is submitted.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The host's controls reach what a player can: same-named siblings by number, sliders,
/// a slider's starting value and return in the chat field.
/// </summary>
public class HostControlsTests : GameTest
{
	/// <summary>What the host's screen command prints.</summary>
	static string ScreenText ()
	{
		// Console.Out is swapped for a StringWriter so the screen command's printout can be
		// captured. The finally block puts the earlier writer back even when the command throws,
		// so later output still goes to the console.
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter ();
		Console.SetOut (printed);
		try {
			Do ("screen");
		} finally {
			Console.SetOut (console);
		}
		return printed.ToString ();
	}

	[Fact]
	public void ANumberPicksOneOfSameNamedSiblingsAsTheScreenShowsIt ()
	{
		LaunchTown ();
		Do ("tap menuBtn");
		Do ("tap ItemPack(Clone)/closeButton");
		Do ("tap baseButton");
		// Checking the printed listing first shows that the bracketed index tapped next is the one
		// the screen command reports.
		Assert.Contains ("item[2]", ScreenText ());
		Do ("tap grid/item[2]");
		Assert.Equal ("Tavern", Label ("isoDlgPrePurchase/caption"));
	}

	[Fact]
	public void SlideMovesASliderAsAFingerWould ()
	{
		Launch ();
		Do ("tap menuBtn");
		Do ("tap ItemPack(Clone)/closeButton");
		Do ("tap armyButton");
		Do ("tap weaponsTab");
		Do ("tap grid/item2");
		Do ("slide MultiPurchaseDlg(Clone)/slider 0.2");
		Assert.Equal ("3", Label ("MultiPurchaseDlg(Clone)/itemQuantity"));
		Assert.Equal ("1200", Label ("MultiPurchaseDlg(Clone)/coinsGrp/coinsCost"));
	}

	[Fact]
	public void ASliderLeftWhereItStartsChoosesTheWholeStackOfFeeders ()
	{
		Launch (DataWith ("gu/f", start => {
			start ["i2008"] ["h8"] = start ["i2008"] ["h4"].DeepClone ();
			start ["i2008"] ["h9"] = start ["i2008"] ["h4"].DeepClone ();
		}));
		Do ("tap summonTier");
		Do ("tap enhanceButton");
		Do ("tap EnhancePanel(Clone)/heroButton");
		Do ("tap HeroSelectorScreenCard(Clone)[1]");
		Do ("tap feederButton");
		Do ("tap FeederSelectorScreenCard(Clone)[3]");
		Do ("tap HeroSelectorSliderPanel(Clone)/okButton");
		Assert.Equal ("3/3", Label ("FeederSelectorScreenCard(Clone)[3]/selectedCountLabel"));
		Assert.Equal ("3/10", Label ("feederCountLabel"));
	}

	[Fact]
	public void ReturnInTheChatFieldSendsTheMessage ()
	{
		Launch ();
		Do ("tap sliderButton");
		Do ("type messageInputField Hello realm");
		// Running the host for a second lets the submitted message reach the chat list before its
		// last cell and the emptied field are read.
		Host.Run (1f);
		Assert.Equal ("Hello realm", Find ("chatRef/messageList").GetComponentsInChildren<UserCell> ().Last ().message.text);
		Assert.Equal ("", Find ("messageInputField").GetComponent<InputField> ().text);
	}
}
