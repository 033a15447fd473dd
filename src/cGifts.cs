/*
 * Keeps the player's pending gifts, alliance supplies, VIP gifts and come-back gifts in four
 * id-keyed dictionaries, merges new entries from server state into them, and drives the gifts
 * view, the iso gift icon and the send and open flows. Send and open requests go out through
 * cGiftsServer, whose success callbacks come back into SendGiftComplete, SendSupplyComplete and
 * OpenPackageComplete here to update the dictionaries, dialogs and goals. The icon is shown when a
 * merge leaves a dictionary non-empty, and RemoveGiftIconOnIso hides it only once all four are
 * empty. Leaving, being kicked from or disbanding an alliance drops the supplies.
 */
using UnityEngine;
using System.Collections.Generic;

public class cGifts : Singleton<cGifts> {

	/// <summary>
	/// Each dictionary maps a gift or supply id to its mGiftSupply stored as object, and readers
	/// cast back with "as mGiftSupply". Entries are added by the ProcessReceived methods and
	/// removed on expiry, on a successful open, or, for supplies, on leaving the alliance.
	/// </summary>
	protected Dictionary<string, object> giftDictionary = new Dictionary<string, object>();
	protected Dictionary<string, object> supplyDictionary = new Dictionary<string, object>();
	protected Dictionary<string, object> vipGiftDictionary = new Dictionary<string, object>();
	
	protected Dictionary<string, object> comeBackGiftDictionary = new Dictionary<string, object>();
	
	/// <summary>
	/// Highest supply Timestamp merged so far; ProcessReceivedSupplies only raises it, and the
	/// property lets outside code set it.
	/// </summary>
	private int latestSupplyTimeStamp;

	/// <summary>
	/// Set to giftDictionary.Count after merges and gift opens, and subtracted from the display
	/// window in GetGiftWindowSizeToRetrieve.
	/// </summary>
	private int localGiftCount;
	/// <summary>
	/// Highest Timestamp among merged regular gifts and come-back gifts, which share this one
	/// value.
	/// </summary>
	private int latestGiftTimeStamp;
	
	protected cGifts() { }

	public int LatestSupplyTimeStamp {
		get {
			return this.latestSupplyTimeStamp;
		}
		set {
			this.latestSupplyTimeStamp = value;
		}
	}

	public int LatestGiftTimeStamp {
		get {
			return latestGiftTimeStamp;
		}
		set {
			this.latestGiftTimeStamp = value;
		}
	}

	public int LocalGiftCount {
		get {
			return this.localGiftCount;
		}
		set {
			this.localGiftCount = value;
		}
	}
	
	/// <summary>
	/// Subscribes the same handler to the alliance-leave, player-kicked and disband events;
	/// OnDisable removes exactly these three so a disabled instance stops reacting.
	/// </summary>
	private void OnEnable()
    {
		Singleton<cMyAllianceUpdated>.Instance.OnAllianceLeave.AddListener(OnAllianceLeftDisbandedKicked);
		Singleton<cInbox>.Instance.OnPlayerKicked.AddListener(OnAllianceLeftDisbandedKicked);
		Singleton<cManageAllianceUpdated>.Instance.OnDisbandAlliance.AddListener(OnAllianceLeftDisbandedKicked);
	}

	private void OnDisable()
    {
        Singleton<cMyAllianceUpdated>.Instance.OnAllianceLeave.RemoveListener(OnAllianceLeftDisbandedKicked);
		Singleton<cInbox>.Instance.OnPlayerKicked.RemoveListener(OnAllianceLeftDisbandedKicked); 
		Singleton<cManageAllianceUpdated>.Instance.OnDisbandAlliance.RemoveListener(OnAllianceLeftDisbandedKicked);
	}

	/// <summary>
	/// Only the supply dictionary is cleared. The iso icon is hidden directly, without the
	/// four-dictionary check in RemoveGiftIconOnIso, and an open view loses its supply cards and is
	/// rebuilt from what remains.
	/// </summary>
	private void OnAllianceLeftDisbandedKicked()
	{
		supplyDictionary.Clear();
		Singleton<cIso>.Instance.HideGiftIcon();
		if(Singleton<cGiftsView>.Instance.isOpen)
		{
			Singleton<cGiftsView>.Instance.RemoveAllSupplies();
			UpdateGiftView();
		}
	}

	/// <summary>
	/// Sets the iso UI flag that CloseGiftShop clears again, so the two calls are paired.
	/// </summary>
	public void OpenGiftShop() {
		Singleton<cGiftsView>.Instance.Open();
		Singleton<cIso>.Instance.isUIOpen = true;
	}

	/// <summary>
	/// Pops the view from the shared view stack before closing it, then frees memory once the shop
	/// is gone.
	/// </summary>
	public void CloseGiftShop() {
		cViewStack.Instance.PopView(Singleton<cGiftsView>.Instance.giftView);
		Singleton<cIso>.Instance.isUIOpen = false;
		Singleton<cGiftsView>.Instance.Close();
		GenericHelper.FreeMemory();
	}

	/// <summary>
	/// Number of further gifts that fit the display window, e.g. a window of 20 with 5 gifts held
	/// gives 15; the result goes negative if more gifts are held than the window allows.
	/// </summary>
	public int GetGiftWindowSizeToRetrieve()
	{
		int giftWindow = cData.Instance.GameData.MaxGiftDisplayWindow - localGiftCount;
		return giftWindow;
	}

	/// <summary>
	/// Collects expired ids first and removes them in a second loop, because a Dictionary cannot be
	/// modified while it is being enumerated.
	/// </summary>
	public void CheckGiftSupplyExpiry() {
		List<string> id = new List<string>();
		
		bool isSuppliesFound = false;

		if(supplyDictionary.Count > 0) {
			foreach(KeyValuePair<string, object> supply in supplyDictionary) {
				mGiftSupply giftSupply = supply.Value as mGiftSupply;
				
				// The first supply of type TRY_BUY_THANKS ends the scan, so supplies enumerated
				// after it are not checked for expiry in this pass.
				if(giftSupply.Type == ((int)GIFT_TYPE.TRY_BUY_THANKS).ToString())
					break;
				
				// Expiry and the game timer are compared as text with string.Compare, and an entry
				// counts as expired when its Expiry sorts before the timer text.
				if(string.Compare(giftSupply.Expiry, cData.Instance.GameData.GameTimer.ToString()) < 0) {
					// expired
					id.Add(giftSupply.GiftSupplyId);
				}
			}
		}
		
		// Cards are removed from the view only while it is open; a closed view is rebuilt from the
		// dictionaries later by DisplayGifts.
		foreach(string Id in id) {
			supplyDictionary.Remove(Id);
			isSuppliesFound = true;
			if(Singleton<cGiftsView>.Instance.isOpen)
			{
				Singleton<cGiftsView>.Instance.RemoveGiftFromDisplay(Id);
			}
		}

		id.Clear();

		// Gifts get the same check as supplies, but no type stops this scan early.
		if(giftDictionary.Count > 0) {
			foreach(KeyValuePair<string, object> gift in giftDictionary) {
				mGiftSupply giftSupply = gift.Value as mGiftSupply;
				
				if(string.Compare(giftSupply.Expiry, cData.Instance.GameData.GameTimer.ToString()) < 0) {
					// expired
					id.Add(giftSupply.GiftSupplyId);
				}
			}
		}
		
		foreach(string Id in id) {
			giftDictionary.Remove(Id);
			isSuppliesFound = true;
			if(Singleton<cGiftsView>.Instance.isOpen)
			{
				Singleton<cGiftsView>.Instance.RemoveGiftFromDisplay(Id);
			}
		}
		
		// The icon check runs only when something was removed, since nothing else here could have
		// emptied the dictionaries.
		if(isSuppliesFound) {
			RemoveGiftIconOnIso();
		}
	}

	// state recieve
	public void ProcessReceivedSupplies(Dictionary<string, object> receivedSupplyList) {
		if(receivedSupplyList.Count > 0) {
			// add only new supplies
			foreach(KeyValuePair<string, object> item in receivedSupplyList) {
				// Ids already held are skipped, so a repeated state message neither duplicates nor
				// replaces an entry.
				if(!supplyDictionary.ContainsKey(item.Key)) {
					mGiftSupply supply = new mGiftSupply(item.Value as Dictionary<string, object>);
					supplyDictionary.Add(item.Key, supply);
					// e.g. a current value of 100 and a new Timestamp of 120 gives 120, while 90
					// leaves 100.
					latestSupplyTimeStamp = Mathf.Max(latestSupplyTimeStamp, GenericHelper.IntValue(supply.Timestamp));

				}
			}
		}
		
		// The icon is shown whenever any supply is held, even if this call added nothing.
		if(supplyDictionary.Count > 0) {
			Singleton<cIso>.Instance.ShowGiftIcon();
		}
	}
	
	// state recieve
	public void ProcessReceivedGifts(Dictionary<string, object> receivedGiftList) {
		if(receivedGiftList.Count > 0) {
			// add only new gifts
			foreach(KeyValuePair<string, object> item in receivedGiftList) {
				if(!giftDictionary.ContainsKey(item.Key)) {
					mGiftSupply gift = new mGiftSupply(item.Value as Dictionary<string, object>);
					giftDictionary.Add(item.Key, gift);
					latestGiftTimeStamp = Mathf.Max(latestGiftTimeStamp, GenericHelper.IntValue(gift.Timestamp));
				}
			}
		}
		
		// Recomputed from the dictionary after the merge rather than incremented, so skipped
		// duplicates are not counted.
		localGiftCount = giftDictionary.Count;
		
		if(localGiftCount > 0) {
			Singleton<cIso>.Instance.ShowGiftIcon();
		}
	}

	/// <summary>
	/// Null input is tolerated here; VIP gifts are merged like supplies but leave both timestamps
	/// unchanged.
	/// </summary>
	public void ProcessReceivedVipGifts(Dictionary<string, object> receivedVipGiftList) {
		if(receivedVipGiftList != null && receivedVipGiftList.Count > 0) {
			// add only new supplies
			foreach(KeyValuePair<string, object> item in receivedVipGiftList) {
				if(!vipGiftDictionary.ContainsKey(item.Key)) {
					mGiftSupply supply = new mGiftSupply(item.Value as Dictionary<string, object>);
					vipGiftDictionary.Add(item.Key, supply);
				}
			}
		}
		
		if(vipGiftDictionary.Count > 0) {
			Singleton<cIso>.Instance.ShowGiftIcon();
		}
	}

	public void ProcessReceivedComeBackGifts(Dictionary<string, object> receivedComeBackGiftList) {
		if(receivedComeBackGiftList != null && receivedComeBackGiftList.Count > 0) {
			// add only new supplies
			foreach(KeyValuePair<string, object> item in receivedComeBackGiftList) {
				if(!comeBackGiftDictionary.ContainsKey(item.Key)) {
					mGiftSupply supply = new mGiftSupply(item.Value as Dictionary<string, object>);
					comeBackGiftDictionary.Add(item.Key, supply);
					// Come-back gifts raise latestGiftTimeStamp, the same value regular gifts
					// update.
					latestGiftTimeStamp = Mathf.Max(latestGiftTimeStamp, GenericHelper.IntValue(supply.Timestamp));
				}
			}
		}
		
		if(comeBackGiftDictionary.Count > 0) {
			Singleton<cIso>.Instance.ShowGiftIcon();
		}
	}

	// called by cGiftCardController on click button 'thank you'
	public void SendBackGift(mGiftSupply gift) {
		string senderName = gift.SenderName;
		int type = GenericHelper.IntValue(gift.Type);
		// if for any reason gift was opened
		// close currently opened gift
		CloseGiftOpened();

		// A gift of type SUPPLY is answered with a supply; every other type is answered with a
		// regular gift.
		if(type == (int)GIFT_TYPE.SUPPLY)
			SendSupply(senderName);
		else
			SendGift(senderName);
	}

	public void SendGift(string username) {
		// Remaining sends, e.g. an allowance of 5 with 5 already sent gives 0 and shows the limit
		// dialog instead of sending; analytics is logged only when a request goes out.
		int tokenLimit = cData.Instance.GameData.MaxGiftSendAllowed - cData.Instance.PlayerData.SendGiftCount;

		if(tokenLimit > 0) {
			Singleton<cAnalytics>.Instance.LogEvent("alliances:gift:send");
			Singleton<cGiftsServer>.Instance.SendGift(username);
		} else
			Singleton<cCommonDialog>.Instance.Show("KEY_UNABLE_TO_SEND_GIFT", "KEY_CHAT_GIFT_LIMIT_REACHED",
			                            cCommonDialog.dialogButtonType.Ok, null);
	}

	/// <summary>
	/// Looks for "5002" under i546, i3400 and i558 in that order, and the first match shows its
	/// limit dialog and ends the handling; only when none match is the success path taken.
	/// </summary>
	public void SendGiftComplete(Dictionary<string, object> responseDict) {
		// The == comparison is false for a null string, so a missing key falls through to the next
		// check.
		string str = GenericHelper.GetString("i546", responseDict);
		if(str == "5002") {
			Singleton<cCommonDialog>.Instance.Show("KEY_GIFT_LIMIT_REACHED", "KEY_CHAT_GIFT_LIMIT_REACHED",
						 cCommonDialog.dialogButtonType.Ok, null);
		}
		else {
			str = GenericHelper.GetString("i3400", responseDict);
			
			if(str != null && str == "5002") {
				Singleton<cCommonDialog>.Instance.Show("KEY_GIFT_LIMIT_REACHED", "KEY_GIFT_LIMIT_CURRENT_PERSON_REACHED",
							 cCommonDialog.dialogButtonType.Ok, null);
				return;
			}

			str = GenericHelper.GetString("i558", responseDict);
			
			if(str != null && str == "5002") {
				Singleton<cCommonDialog>.Instance.Show("KEY_GIFT_LIMIT_REACHED", "KEY_GIFT_NO_MORE_TO_CURRENT_TODAY",
							 cCommonDialog.dialogButtonType.Ok, null);
				return;
			}

			// User data under i4 is applied only when present, then the view refreshes its opened
			// counts before the success dialog names the recipient read from i31.
			Dictionary<string, object> userData = GenericHelper.GetValue<string, object>(responseDict, "i4") as Dictionary<string, object>;
			
      if(userData != null)
			  Singleton<cData>.Instance.UpdateUserData(userData, true);
			Singleton<cGiftsView>.Instance.UpdateGiftSupplyOpened();

			Dictionary <string, string> args = new Dictionary<string, string>();
			string senderName = GenericHelper.GetString("i31", responseDict);
			args.Add("FMT_NAME", senderName);
			Singleton<cCommonDialog>.Instance.ShowText(Singleton<cLocale>.Instance.GetString("KEY_SUCCESS"), Singleton<cLocale>.Instance.GetStringWithFormat("KEY_GIFT_SUCCESSFULLY_SENT", args),
			                            cCommonDialog.dialogButtonType.Ok, null);
      Singleton<cAudioUtilities>.Instance.PlaySfxGiftSent();

			// Goals are checked only after a successful send.
			CheckGoals(responseDict);
		}
	}

	/// <summary>
	/// With the shop view open the send-back goal is updated outright; otherwise a gift-count goal
	/// is computed from the i711 data in the response.
	/// </summary>
	void CheckGoals(Dictionary<string, object> dictionary)
	{
		// if in the shop screen
		if(Singleton<cGiftsView>.Instance.isOpen)
		{
			// always verify
			Singleton<cGoalsUpdate>.Instance.Update_GOAL_GIFTS_SENDBACK();
		}
		else
		{
			if(dictionary != null)
			{
				Dictionary<string, object> fGifts = GenericHelper.GetDictionary("i711", dictionary);

				if(fGifts != null && fGifts.Count > 0)
				{
					int fGiftsReceived = GenericHelper.GetInt("i551", fGifts);
					
					// Negative counts from the response are clamped to 0.
					fGiftsReceived = (fGiftsReceived > 0 ? fGiftsReceived : 0);

					// e.g. 2 under i551 with MaxGiftOpenAllowed 3 gives 6; if sends remain, a
					// SendGiftCount of 1 makes it 7.
					int totalGiftsReceived = fGiftsReceived * cData.Instance.GameData.MaxGiftOpenAllowed;
					int tokenLimit = cData.Instance.GameData.MaxGiftSendAllowed - cData.Instance.PlayerData.SendGiftCount;

					// if gift will be sent
					if(tokenLimit > 0)
					{
						totalGiftsReceived += cData.Instance.PlayerData.SendGiftCount;
					}

					Singleton<cGoalsUpdate>.Instance.Update_GOAL_GIFTS(totalGiftsReceived);
				}
			}
		}
	}

	/// <summary>
	/// The supply allowance comes from cAllianceUtills; e.g. a limit of 3 with 3 sent gives 0 and
	/// shows the no-supplies dialog instead of a request.
	/// </summary>
	public void SendSupply(string username) {
		int supplyLimit = Singleton<cAllianceUtills>.Instance.GetSupplyLimit();
		int supplyTokenLimit = supplyLimit - cData.Instance.PlayerData.SuppliesSentCount;
		
		if(supplyTokenLimit > 0) {
			Singleton<cGiftsServer>.Instance.SendSupply(username);
		}
		else
			Singleton<cCommonDialog>.Instance.Show("KEY_SUPPLY", "KEY_NO_MORE_SUPPLIES_LEFT",
			                            cCommonDialog.dialogButtonType.Ok, null);
	}

	/// <summary>
	/// The i525 and i499 flags are tested before any "5002" code; the i525 case clears
	/// showdisbandOrkickNotification before a dialog whose OK runs AllianceDisbandedOrPlayerKicked.
	/// </summary>
	public void SendSupplyComplete(Dictionary<string, object> responseDict) {
		if(Singleton<cAllianceUtills>.Instance.IsTrue("i525", responseDict) == true) {
			Singleton<cAllianceManager>.Instance.showdisbandOrkickNotification = false;
			cCommonDialog.Instance.Show("KEY_SORRY", "KEY_YOU_NOT_MEMBER_ANY_ALLIANCE",
										cCommonDialog.dialogButtonType.Ok, Singleton<cAllianceUtills>.Instance.AllianceDisbandedOrPlayerKicked);
		}
		else
			if(Singleton<cAllianceUtills>.Instance.IsTrue("i499", responseDict) == true) {
				cCommonDialog.Instance.Show("KEY_SORRY", "KEY_MEMBER_NOT_IN_ALLIANCE",
											cCommonDialog.dialogButtonType.Ok, null);
			}
		else {
			string str = GenericHelper.GetString("i544", responseDict);
			if(str != null && str == "5002") {
				// The limit named in the message is recomputed from the player's alliance rank and
				// honour points.
				int supplyLimit = cData.Instance.GameData.AllianceSettings.getOpenSupplyCount(cData.Instance.PlayerData.AllianceInfo.AllianceRank, cData.Instance.PlayerData.HonourPts);

				Dictionary <string, string> args = new Dictionary<string, string>();
				args.Add("FMT_SUPPLIES", supplyLimit.ToString());
				Singleton<cCommonDialog>.Instance.ShowText(Singleton<cLocale>.Instance.GetString("KEY_ERROR"), Singleton<cLocale>.Instance.GetStringWithFormat("KEY_SUPPLY_LIMIT_REACHED_INFO", args),
											cCommonDialog.dialogButtonType.Ok, null);
				return;
			}
			
			// A "5002" under i545 shows the duplicate-supply dialog and stops.
			str = GenericHelper.GetString("i545", responseDict);
			if(str != null && str == "5002") {
				Singleton<cCommonDialog>.Instance.Show("KEY_ERROR", "KEY_DUPLICATE_SUPPLY",
										cCommonDialog.dialogButtonType.Ok, null);
				return;
			}

			// The success path matches SendGiftComplete but also refreshes the alliance supply
			// count and does not check goals.
			Dictionary<string, object> userData = GenericHelper.GetValue<string, object>(responseDict, "i4") as Dictionary<string, object>;
			
            if(userData != null)
			    Singleton<cData>.Instance.UpdateUserData(userData, true);
			Singleton<cGiftsView>.Instance.UpdateGiftSupplyOpened();
			Singleton<cMyAllianceUpdated>.Instance.UpdateSupplyCount();

			Dictionary <string, string> args1 = new Dictionary<string, string>();
			string senderName = GenericHelper.GetString("i31", responseDict);
			args1.Add("FMT_NAME", senderName);
			Singleton<cCommonDialog>.Instance.ShowText(Singleton<cLocale>.Instance.GetString("KEY_SUCCESS"), Singleton<cLocale>.Instance.GetStringWithFormat("KEY_SUPPLY_SUCCESSFULLY_SENT", args1),
			                            cCommonDialog.dialogButtonType.Ok, null);
            Singleton<cAudioUtilities>.Instance.PlaySfxGiftSent();

		}
	}
	
	/// <summary>
	/// Only forwards to the server; the result comes back through OpenPackageComplete.
	/// </summary>
	public void OpenPackage(string supplyId) {
		Singleton<cGiftsServer>.Instance.OpenPackage(supplyId);
	}
	
	// state recieve
	public void OpenPackageComplete(Dictionary<string, object> responseDict) {
        // The open sound plays before the id is read, so it plays even when i562 is missing.
        Singleton<cAudioUtilities>.Instance.PlaySfxOpenGift();
        string supplyGiftId = GenericHelper.GetString("i562", responseDict);

		if(supplyGiftId != null) {
			// Starts as an empty mGiftSupply so the dialog still gets an object when the id is in
			// none of the dictionaries.
			mGiftSupply giftSupply = new mGiftSupply ();
			
			// if found inside gift dictionary
			// remove from the dictionary
			if(giftDictionary.ContainsKey(supplyGiftId)) {
				giftSupply = GenericHelper.GetValue<string, object>(giftDictionary, supplyGiftId) as mGiftSupply;
				giftDictionary.Remove(supplyGiftId);
				localGiftCount = giftDictionary.Count;
			}
			else if(supplyDictionary.ContainsKey(supplyGiftId))	{	// if found in supply dictionary
				giftSupply = GenericHelper.GetValue<string, object>(supplyDictionary, supplyGiftId) as mGiftSupply;
				supplyDictionary.Remove(supplyGiftId);
			}
			else if(vipGiftDictionary.ContainsKey(supplyGiftId))	{	// if found in vip gift dictionary
				giftSupply = GenericHelper.GetValue<string, object>(vipGiftDictionary, supplyGiftId) as mGiftSupply;
				vipGiftDictionary.Remove(supplyGiftId);
			}
			else if(comeBackGiftDictionary.ContainsKey(supplyGiftId))	{	// if found in come back gift dictionary
				giftSupply = GenericHelper.GetValue<string, object>(comeBackGiftDictionary, supplyGiftId) as mGiftSupply;
				comeBackGiftDictionary.Remove(supplyGiftId);
			}
				
			RemoveGiftIconOnIso();
			
			// The card is removed whether or not the view is open, unlike the expiry path.
			Singleton<cGiftsView>.Instance.RemoveGiftFromDisplay(supplyGiftId);
			
			// show open popup
			Singleton<cGiftsView>.Instance.ShowOpenGiftDialog(giftSupply, responseDict);
			Singleton<cGiftsView>.Instance.UpdateGiftSupplyOpened();
		}	
	}
	
   	// event recieve
	public void UpdateGiftView() {
		Singleton<cGiftsView>.Instance.UpdateGiftSupplyOpened();
		DisplayGifts();
	}
	
	/// <summary>
	/// Cards are created VIP first, then supplies, gifts and come-back gifts, which sets their
	/// order in the grid.
	/// </summary>
	public void DisplayGifts() {
		CreateGiftCard(vipGiftDictionary, true); 
		CreateGiftCard(supplyDictionary); 
		CreateGiftCard(giftDictionary);
		CreateGiftCard(comeBackGiftDictionary);
	
		// With two or fewer cards in total the scroll content and grid are centred, otherwise
		// left-aligned; the scroll position is reset in both cases.
		if(vipGiftDictionary.Count + supplyDictionary.Count + giftDictionary.Count + comeBackGiftDictionary.Count <= 2) {
			Singleton<cGiftsView>.Instance.GiftRef.giftScroll.contentPivot = UIWidget.Pivot.Center;
			Singleton<cGiftsView>.Instance.GiftRef.giftGrid.pivot = UIWidget.Pivot.Center;	
		}
		else {
			Singleton<cGiftsView>.Instance.GiftRef.giftScroll.contentPivot = UIWidget.Pivot.Left;
			Singleton<cGiftsView>.Instance.GiftRef.giftGrid.pivot = UIWidget.Pivot.Left;		
		}
		
		Singleton<cGiftsView>.Instance.GiftRef.giftScroll.ResetPosition();
	}
	
	void CreateGiftCard(Dictionary<string, object> giftDict, bool vipGifts = false) {

		if(giftDict != null && giftDict.Count > 0) {
			// VIP gifts are sorted by tier, all others by quality and expiry.
			List<mGiftSupply> giftSupplyList = vipGifts ? GenericHelper.SortOnVipTier(giftDict) : GenericHelper.SortOnQualityExpiry(giftDict);

			foreach (mGiftSupply item in giftSupplyList) {
					Singleton<cGiftsView>.Instance.CreateGiftCard(item);
			}
		}
	}
	
	/// <summary>
	/// A package is opened only if its id is in the dictionary matching its type; a mismatch or an
	/// id already removed ends in the expired dialog.
	/// </summary>
	public void OpenGift(mGiftSupply giftSupply) {
		string Id = giftSupply.GiftSupplyId;
		int type = GenericHelper.IntValue(giftSupply.Type);
		
		if(Id != null) {
			// show snsloader
			SNSLoader.Instance.Show(false);
			if(giftDictionary.ContainsKey(Id) && type == (int)GIFT_TYPE.GIFT) {
				
				Singleton<cAnalytics>.Instance.LogEvent("dominion:buildingGifts:tap");
				
				
				
				
				// Remaining opens, clamped to 0; e.g. an allowance of 3 with 3 opened shows the
				// limit dialog instead of opening.
				int giftToken = cData.Instance.GameData.MaxGiftOpenAllowed - cData.Instance.PlayerData.OpenGiftCount;
				if (giftToken <= 0)
					giftToken = 0;
				
				if(giftToken > 0)
					OpenPackage(Id);
				else {
					SNSLoader.Instance.Hide();
					Singleton<cCommonDialog>.Instance.Show("KEY_GIFT_LIMIT_REACHED", "KEY_GIFT_OPEN_LIMIT_REACHED",
					                            cCommonDialog.dialogButtonType.Ok, null);
				}
				
			}
			else if(supplyDictionary.ContainsKey(Id) && type == (int)GIFT_TYPE.SUPPLY) {
				
				Singleton<cAnalytics>.Instance.LogEvent("dominion:buildingSupplies:tap");
				
				// The supply open allowance depends on alliance rank and honour points; e.g. an
				// allowance of 4 with 1 opened leaves 3.
				int suppliesOpened = cData.Instance.GameData.AllianceSettings.getOpenSupplyCount(cData.Instance.PlayerData.AllianceInfo.AllianceRank, cData.Instance.PlayerData.HonourPts);
				int suppliesToken = suppliesOpened - cData.Instance.PlayerData.SuppliesOpenedCount;
				
				if (suppliesToken <= 0)
					suppliesToken = 0;
				
				if(suppliesToken > 0)
					OpenPackage(Id);
				else {
					SNSLoader.Instance.Hide();
					Singleton<cCommonDialog>.Instance.Show("KEY_SUPPLY_LIMIT_REACHED_HEADER", "KEY_GIFT_OPEN_LIMIT_REACHED",
					                            cCommonDialog.dialogButtonType.Ok, null);
				}
			}
			else if(vipGiftDictionary.ContainsKey(Id) && type == (int)GIFT_TYPE.VIP) {
				OpenPackage(Id);
			}
			else if(comeBackGiftDictionary.ContainsKey(Id) && type == (int)GIFT_TYPE.COME_BACK_GIFT) {
				OpenPackage(Id);
			}
			else
			{
				SNSLoader.Instance.Hide();
				cCommonDialog.Instance.Show("KEY_EXPIRED", "KEY_PACKAGE_EXPIRED",
				                            cCommonDialog.dialogButtonType.Ok, null);
			}
		}			
	}
	
	// called when player closes the gift after it's opened
	public void CloseGiftOpened() {
		// Pops giftOpenedView from the view stack, destroys the opened view's GameObject through
		// GiftRef, and clears that reference.
		cViewStack.Instance.PopView(Singleton<cGiftsView>.Instance.giftOpenedView);
		Object.Destroy(Singleton<cGiftsView>.Instance.GiftRef.giftOpenedView.gameObject);
		Singleton<cGiftsView>.Instance.GiftRef.giftOpenedView = null;
	}
	
	/// <summary>
	/// Hides the iso icon only when all four dictionaries are null or empty; any remaining entry
	/// keeps it shown.
	/// </summary>
	public void RemoveGiftIconOnIso()
	{
		bool isSupplyDictNull = (supplyDictionary == null);
		bool isGiftDictNull = (giftDictionary == null);
		bool isVipDictNull = (vipGiftDictionary == null || vipGiftDictionary.Count == 0);
		bool isComeBackDictNull = (comeBackGiftDictionary == null || comeBackGiftDictionary.Count == 0);

		bool isSupplyDictEmpty = (supplyDictionary.Count == 0);
		bool isGiftDictEmpty = (giftDictionary.Count == 0);
		

		if((isSupplyDictNull || isSupplyDictEmpty) &&
			(isGiftDictNull || isGiftDictEmpty) &&
			isVipDictNull &&
			isComeBackDictNull)
		{
			Singleton<cIso>.Instance.HideGiftIcon();
		}
	}
}
