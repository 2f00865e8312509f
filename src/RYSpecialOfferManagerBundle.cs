/*
 * Keeps a list of at most four bundle offers built from the config's special-offer bundle
 * dictionary, and chooses which one the level map and shop show. LoadSpecialOffers rebuilds the
 * list from config and removes expired, ignored or surplus entries from config, and each removal
 * reloads the list again. When a load removed nothing, it may ask RYRobinHoodEventManager for more
 * offers. An offer's countdown starts when an end_time is first written into its config entry and
 * saved back. CanShowOfferInLevelMap picks the level-map offer, which the skin, animation, timer
 * and completion methods then read.
 */
using System ;
using System.Linq;
using System.Collections.Generic ;
using Almevia.UserInterface;

public class RYSpecialOfferManagerBundle : IDisposable
{
	public enum OfferType
	{
		eNone 							= -1,
		eStarPack 						= 0,
		eGoldBars 						= 1,
		eCombos 						= 2,
		eStarPackWithBoosters			= 3,
		eGoldPackWithBoosters			= 4,
		eChefWithBoosters				= 5,
	}

	public enum AdvancedOfferType
	{
		eNone 							= -1,
		eSmallOffer 					= 0,
		eMediumOffer 					= 1,
		eLargeOffer 					= 2,
	}

	public struct OFFER_DETAILS
	{
		public int mCompaignID;
		public OfferType mOfferType;
		public AdvancedOfferType mAdvancedOfferType;
		public string mOfferName;
		public string mAnalyticsName;
		public int mGoldCount;
		public int mStarCount;
		public float mPrice;
		public float mOffPercent;
		public int mDurationMinuts;
		public int mPackID;
		public string mStoreSpecificID;
		public int mChef_id;
		public Dictionary<string, object> mRewards;
		/// <summary>
		/// DateTime(0) means the countdown has not started yet; the shop and level-map queries skip
		/// such offers.
		/// </summary>
		public DateTime m_OfferEndTime;
	}

	/// <summary>
	/// Created on first SharedInstance call and shared by every caller.
	/// </summary>
	private static RYSpecialOfferManagerBundle m_manger;
	public bool m_pausetimerLevelMap = false;
	public bool updateOfferPackTimerLevelMap = false;
	private bool m_isChefBundlePurchasedLast = false;
	/// <summary>
	/// Matches the chef_id default that SetOfferDetails uses.
	/// </summary>
	private int m_purchasedCheID = 201;

	/// <summary>
	/// Cap on the list, checked both when loading and before requesting new offers.
	/// </summary>
	private int m_MAX_OFFER_COUNT = 4;
	
	private List<OFFER_DETAILS> m_offerDetailsStructBundleList = new List<OFFER_DETAILS>() ;
	/// <summary>
	/// End time of the offer CanShowOfferInLevelMap chose; TimerUpdateLevelMap counts down to it.
	/// </summary>
	private DateTime endDate;
	/// <summary>
	/// Shared scratch value, overwritten by loading, level-map checks and every timer tick.
	/// </summary>
	private TimeSpan remainingDays;
	private bool m_isOfferShowingLvlMap;
	/// <summary>
	/// Copy of the list entry CanShowOfferInLevelMap last looked at; the skin, animation and
	/// completion methods read it, so call that method first.
	/// </summary>
	private OFFER_DETAILS m_levelMapOfferDetail;
	public bool PAUSE_TIMER_LEVELMAP
	{
		get{ return m_pausetimerLevelMap;} 
		set{ m_pausetimerLevelMap = value; }
	}
	public bool IS_CHEF_BUNDLE_PURCHASED_LAST
	{
		get{ return m_isChefBundlePurchasedLast;} 
		set{ m_isChefBundlePurchasedLast = value; }
	}

	public int CHEF_ID_BUNDLE_PURCHASED_LAST
	{
		get{ return m_purchasedCheID;} 
		set{ m_purchasedCheID = value; }
	}
	 
	public static RYSpecialOfferManagerBundle SharedInstance() 
	{ 
		if (m_manger == null) 
		{ 
			m_manger = new RYSpecialOfferManagerBundle(); 
			// The first load can also start a request for more offers through
			// CheckForSpecialOffers.
			m_manger.LoadSpecialOffers();
		} 
		return m_manger; 
	} 


	public List<OFFER_DETAILS> GetOfferDetailsBundleList()
	{
		return m_offerDetailsStructBundleList;
	}
	public int GetCurrentOfferCount()
	{
		int count = 1;
		if(m_offerDetailsStructBundleList != null)
		{
			count = m_offerDetailsStructBundleList.Count;
		} 
		return count;
	}	

	/// <summary>
	/// Builds one offer from a special_offer dictionary, using a default for each missing key: for
	/// example chef_id becomes 201 and the store id becomes "KeyNotFound". mRewards is null when
	/// bonus_reward is absent or is not a string-keyed dictionary. A value that Convert cannot turn
	/// into a number throws, and the exception ends up in LoadSpecialOffers' catch.
	/// </summary>
	private OFFER_DETAILS SetOfferDetails(Dictionary<string, object> offerDetailDictn,int m_compaignID,DateTime endTime )
	{
		OFFER_DETAILS offer_details ;

		offer_details.mCompaignID 				= m_compaignID;
		offer_details.m_OfferEndTime 			= endTime ;

		offer_details.mOfferType 		 		= !offerDetailDictn.ContainsKey("offer_type") ? OfferType.eNone : GetOfferType(Convert.ToInt32(offerDetailDictn["offer_type"])) ;
		offer_details.mAdvancedOfferType 		= !offerDetailDictn.ContainsKey("advanced_offer_type") ? AdvancedOfferType.eNone : GetAdvancedOfferType(Convert.ToInt32(offerDetailDictn["advanced_offer_type"])) ;
		offer_details.mOfferName 				= !offerDetailDictn.ContainsKey("name") ? "Starter Pack" : offerDetailDictn["name"].ToString() ;
		offer_details.mAnalyticsName			= !offerDetailDictn.ContainsKey("analytics_name") ? "NoAnalyticsName" : offerDetailDictn["analytics_name"].ToString() ;

		offer_details.mGoldCount 				= !offerDetailDictn.ContainsKey("goldbar_count") ? 0 : Convert.ToInt32(offerDetailDictn["goldbar_count"]) ;
		offer_details.mStarCount 				= !offerDetailDictn.ContainsKey("star_count") ? 0 : Convert.ToInt32(offerDetailDictn["star_count"]) ;
		offer_details.mPrice 					= !offerDetailDictn.ContainsKey("price") ? 0 : Convert.ToSingle(offerDetailDictn["price"]) ;
		offer_details.mOffPercent 				= !offerDetailDictn.ContainsKey("percentage") ? 0 : Convert.ToSingle(offerDetailDictn["percentage"]) ;
		offer_details.mDurationMinuts 			= !offerDetailDictn.ContainsKey("duration") ? 0 : Convert.ToInt32(offerDetailDictn["duration"]) ;
		offer_details.mPackID 					= !offerDetailDictn.ContainsKey("pack_id") ? 0 : Convert.ToInt32(offerDetailDictn["pack_id"]) ;
		offer_details.mChef_id 					= !offerDetailDictn.ContainsKey("chef_id") ? 201 : Convert.ToInt32(offerDetailDictn["chef_id"]) ;
		offer_details.mRewards 					= !offerDetailDictn.ContainsKey("bonus_reward") ?  null : offerDetailDictn["bonus_reward"] as Dictionary<string, object>;
		offer_details.mStoreSpecificID			= !offerDetailDictn.ContainsKey("android_id") ? "KeyNotFound" : offerDetailDictn["android_id"].ToString() ;

		return offer_details ;
	}
	
	private OfferType GetOfferType(int val)
	{
		// Unknown values such as 7 fall back to eCombos; eNone only comes from a missing
		// offer_type key.
		OfferType offerType = OfferType.eCombos ;
		
		switch (val) 
		{
		case 0:
			offerType = OfferType.eStarPack ;
			break ;
			
		case 1:
			offerType = OfferType.eGoldBars ;
			break ;
			
		case 2:
			offerType = OfferType.eCombos ;
			break ;
			
		case 3:
			offerType = OfferType.eStarPackWithBoosters ;
			break ;
			
		case 4:
			offerType = OfferType.eGoldPackWithBoosters ;
			break ;
		case 5:
			offerType = OfferType.eChefWithBoosters ;
			break ;

		default:
			break ;
		}
		
		return offerType ;
	}
	
	private AdvancedOfferType GetAdvancedOfferType(int val)
	{
		// Any value other than 1 or 2, such as 0 or 9, gives eSmallOffer.
		AdvancedOfferType offerType = AdvancedOfferType.eSmallOffer ;
		
		if (val == 1)
		{
			offerType = AdvancedOfferType.eMediumOffer ;
		}
		else if (val == 2)
		{
			offerType = AdvancedOfferType.eLargeOffer ;
		}
		
		return offerType ;
	}

	/// <summary>
	/// Clears the list and rebuilds it in config dictionary order, keeping only the first element
	/// of each entry's special_offer list. Entries whose end_time has passed, ignored chef offers
	/// and entries over the cap are removed from config. Entries with no end_time are kept with an
	/// unstarted end time.
	/// </summary>
	private void LoadSpecialOffers(bool shouldLoadNewAd=true)
	{
		int specialOfferID 							= 998 ;
		int totalOffersDeleted 						= 0 ;
		m_offerDetailsStructBundleList.Clear() ;

        try
		{
				if(RYConfigManager.SharedInstance().SpecialOfferDetailsBundle != null)
				{
					List<string> OfferCompaignIDsTobeDeleted = new List<string>();
					foreach(KeyValuePair<string, object> entry in RYConfigManager.SharedInstance().SpecialOfferDetailsBundle)
					{
						Dictionary<string, object > m_offerDetail = entry.Value as Dictionary<string, object > ;
						// Stays DateTime(0) when the entry has no end_time, which marks the offer
						// as not started.
						DateTime offerTimeActivated = new DateTime(0);
						bool offerTimerOver = false ;
						if(m_offerDetail.ContainsKey("end_time"))
						{
							offerTimeActivated = Convert.ToDateTime(m_offerDetail["end_time"]) ;
							remainingDays = offerTimeActivated.Subtract(DateTime.Now);
							if(remainingDays.TotalSeconds <= 0) 
							{
								offerTimerOver = true ;
								OfferCompaignIDsTobeDeleted.Add(entry.Key);
							}
						}
						
						if(!offerTimerOver)
						{
							if(m_offerDetail.ContainsKey("special_offer"))
							{
								var special_offerObj = m_offerDetail["special_offer"] ;
								var special_offerList =  special_offerObj as List<object>;
								if(special_offerList != null )
								{
									if(special_offerList.Count>0)
									{
										var special_offerdat = special_offerList[0] as Dictionary<string, object > ;
										// The config key is the campaign id; a non-numeric key
										// throws, and the remaining entries are not loaded.
										specialOfferID = Convert.ToInt32(entry.Key);

										OFFER_DETAILS m_offerData = SetOfferDetails(special_offerdat, specialOfferID, offerTimeActivated );

										bool isOfferIgnored = false;
										// A chef offer is dropped when the chef is already
										// unlocked or bought, or when the player's next level is
										// below the chef's purchase level. For example, 9
										// completed levels and a purchase level of 12 gives 10 <
										// 12, so the offer is dropped and its config entry is
										// deleted.
										if(m_offerData.mOfferType == OfferType.eChefWithBoosters )
										{
											bool isChealreadyunlocked = RYChefDetailManager.SharedInstance().IsCharacterUnlocked(m_offerData.mChef_id);
											if(isChealreadyunlocked)
											{
												isOfferIgnored = true;
											}
											if(RYUserConfigManager.SharedInstance().IsChefPurchased(m_offerData.mChef_id))
											{
												isOfferIgnored = true;
											}

											int chefPurchaseLevel = Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(m_offerData.mChef_id, ChefParam.eChefPurchaseLevel));
											if(RYUserConfigManager.SharedInstance().LevelProgress.Count+1 < chefPurchaseLevel )
											{
												isOfferIgnored = true;
											}
										}

										// Only offers already accepted count toward the cap, so
										// with a cap of 4 the fifth valid entry in dictionary
										// order is deleted from config.
										if(m_offerDetailsStructBundleList.Count >= m_MAX_OFFER_COUNT)
										{
											isOfferIgnored = true;
										}

										if(!isOfferIgnored)
										{
											m_offerDetailsStructBundleList.Add(m_offerData) ;
										}
										else
										{
											OfferCompaignIDsTobeDeleted.Add(entry.Key);
										}
									}
								}
							}
						}
					}

					totalOffersDeleted = OfferCompaignIDsTobeDeleted.Count ;
					if(totalOffersDeleted>0)
					{
						// DeleteOffersFor reloads through LoadSpecialOffers(false), so the list is
						// rebuilt again inside this call and that nested load requests nothing.
						DeleteOffersFor(OfferCompaignIDsTobeDeleted);
					}
				}
			// New offers are requested only when this pass deleted nothing.
			if(totalOffersDeleted == 0)
			{
				if(shouldLoadNewAd == true)
				{
					CheckForSpecialOffers();
				}
			}
		}

		catch
		{
			// Any exception is only logged; the list keeps whatever offers were added before the
			// failure.
			UnityEngine.Debug.Log("LoadSpecialOffers : Robinhood Offer Received but failed to parse the data: Handling silently");
		}

	}

	public bool IS_OFFER_SHOWING_LEVELMAP
	{
		get{ return m_isOfferShowingLvlMap;} 
		set{ m_isOfferShowingLvlMap = value; }
	} 

	/// <summary>
	/// Starts the countdown of the first config entry, in dictionary order, that has a matching
	/// list entry but no end_time. It saves the entry, reports the offer as seen and returns its
	/// list index, or -1 if none qualifies. For example, a duration of 90 minutes at 10:00 gives an
	/// end time of 11:30.
	/// </summary>
	public int GetIndexOfSpecialOfferToAutoDisplay()
	{
		int offerIndex 								= -1;
		bool isnewOfferFound 						= false ;
		if(RYConfigManager.SharedInstance().SpecialOfferDetailsBundle != null)
		{
			int index = -1 ;
			if(m_offerDetailsStructBundleList.Count>0)
			{
				foreach( KeyValuePair<string, object> datNew in RYConfigManager.SharedInstance().SpecialOfferDetailsBundle)
				{
					// Finds the list entry by campaign id. Config entries absent from the list are
					// skipped.
					int compaignID;
					index = int.TryParse(datNew.Key, out compaignID) ? m_offerDetailsStructBundleList.FindIndex(o => o.mCompaignID == compaignID) : -1 ;
					if(index < 0)
					{
						continue;
					}
					Dictionary<string, object > m_offerDetail = datNew.Value as Dictionary<string, object > ;
					if(m_offerDetail.ContainsKey("end_time") == false)
					{
						isnewOfferFound = true ;
						DateTime offerEndTime = System.DateTime.Now.Add(new TimeSpan(0, m_offerDetailsStructBundleList[index].mDurationMinuts, 0));
						// Edits the config dictionary in place, then persists it through
						// UpdateDataBundle.
						m_offerDetail.Add("end_time", offerEndTime);
						// OFFER_DETAILS is a struct, so the changed copy must be written back or
						// the list keeps the old end time.
						OFFER_DETAILS m_offerdat = m_offerDetailsStructBundleList[index];
						m_offerdat.m_OfferEndTime = offerEndTime;
						m_offerDetailsStructBundleList[index] = m_offerdat;
						var pair = new KeyValuePair<string, object>(datNew.Key, m_offerDetail);
						List<KeyValuePair<string, object>> updatedata = new List<KeyValuePair<string, object>>();
						updatedata.Add(pair);
						UpdateDataBundle(updatedata);
						RYRobinHoodEventManager.SharedInstance().OfferSeen(m_offerDetailsStructBundleList[index].mCompaignID);
						break ;
					}
				}
			}
			// index may be left over from a skipped entry, so it is returned only when an offer
			// was actually started.
			offerIndex = isnewOfferFound ? index : -1 ;
		}

		
		return offerIndex; 
	} 

	/// <summary>
	/// Walks the list from last to first; the first started, unexpired offer sets endDate and
	/// enables the level-map timer. Expired offers passed on the way are deleted, and unstarted
	/// ones are skipped. If nothing qualifies, m_levelMapOfferDetail ends on the first list entry,
	/// or stays unchanged when the list is empty.
	/// </summary>
	public bool CanShowOfferInLevelMap(bool shouldLoadNewAd = false)
	{
		bool isOfferReady = false;
		int count = m_offerDetailsStructBundleList.Count; 
		List<string> OfferCompaignIDsTobeDeleted = new List<string>();
		DateTime getEndDateTime = new DateTime(0);
		DateTime notValidDateTime = new DateTime(0);
		for(int i = count - 1 ; i >= 0 ; i--)
		{
		    getEndDateTime = m_offerDetailsStructBundleList[i].m_OfferEndTime;
			m_levelMapOfferDetail = m_offerDetailsStructBundleList[i];
			if(getEndDateTime != notValidDateTime)
			{
				remainingDays = getEndDateTime.Subtract(System.DateTime.Now);
				if(remainingDays.TotalSeconds>0)
				{
					endDate = getEndDateTime;
					this.updateOfferPackTimerLevelMap = true;
					isOfferReady = true;
					break;
				}
				else
				{
					OfferCompaignIDsTobeDeleted.Add(m_levelMapOfferDetail.mCompaignID.ToString());
				}
			}
		}
		
		int TotalOffersDeletedCount = OfferCompaignIDsTobeDeleted.Count;
		if(TotalOffersDeletedCount>0)
		{
			DeleteOffersFor(OfferCompaignIDsTobeDeleted);
		}

		// Reloads after any deletion, so list indexes may shift; m_levelMapOfferDetail is a copy
		// and is not affected.
		LoadSpecialOffers(shouldLoadNewAd);

		m_isOfferShowingLvlMap = isOfferReady;
		return isOfferReady;
	}

	public OFFER_DETAILS LevelmapOfferToShow()
	{
		return m_levelMapOfferDetail;
	}

	/// <summary>
	/// skinName wins over animName, and both false gives an empty string. eSmallOffer maps to
	/// watermelon/offer_pack_01; every other type, eNone included, maps to pineapple/offer_pack_02.
	/// </summary>
	public string GetComboPackSkinName(bool skinName, bool animName)
	{
    	string skinName_ = "watermelon";
		string anim_ = "offer_pack_02";

		OFFER_DETAILS data 							= m_levelMapOfferDetail ;
     
		switch(data.mAdvancedOfferType)
		{
		default:
			skinName_ 				="pineapple";
			anim_ 					="offer_pack_02";
			break;
		case AdvancedOfferType.eSmallOffer:
			skinName_ 					="watermelon";
			anim_ 						="offer_pack_01";
			break;
		}
         
		string ret 								= string.Empty;
		if(skinName)
		{
			ret = skinName_ ;
		}
		else if(animName)
		{
			ret = anim_ ;
		}
		return ret;
	}

	public string GetSpecialOfferAnimationName()
	{
    	string anim = "offer_01";
		OFFER_DETAILS data 							= m_levelMapOfferDetail ;

		switch(data.mAdvancedOfferType)
		{
		// eNone and any unlisted value use the small-offer animation.
		default:
			anim 					="offer_01";
			break;
		case AdvancedOfferType.eSmallOffer:
			anim 					="offer_01";
			break;
		case AdvancedOfferType.eMediumOffer:
			anim 					="offer_02";
			break;
		case AdvancedOfferType.eLargeOffer:
			anim 					="offer_03";
			break;
		}

      	return anim ;
	}
	public string GetSpecialOfferSkinName()
	{
    	string skinName_ 								= "star";
        
		OFFER_DETAILS data 							= m_levelMapOfferDetail ;
		
		// Only eGoldBars gets the gold skin; every other type falls through to star.
		switch(data.mOfferType)
		{
		default:
		case OfferType.eStarPack:
			skinName_ = "star";
			break;
			
		case OfferType.eGoldBars:
			skinName_="gold";
			break;
		}

		return skinName_ ;
	}
	 

	/// <summary>
	/// Removes the level-map offer from config and reloads, but m_levelMapOfferDetail still holds
	/// the deleted offer.
	/// </summary>
	public void LevelMapSpecialOfferTimeComplete()
	{
		DeleteSingleOfferFor(m_levelMapOfferDetail.mCompaignID);
	}

	/// <summary>
	/// Meant to be called repeatedly; it runs only after CanShowOfferInLevelMap enabled the timer
	/// and while it is not paused. Ticks are sent only while the level map is the current UI.
	/// Clearing the flag makes the completion event fire once.
	/// </summary>
	public void TimerUpdateLevelMap()
	{
		if(m_pausetimerLevelMap == false && updateOfferPackTimerLevelMap == true)
		{
			remainingDays = endDate.Subtract(System.DateTime.Now);
			if(remainingDays.TotalSeconds > 0)
			{
				if(RYUserInterfaceManager.SharedInstance()!=null)
				{
					if( RYUserInterfaceManager.SharedInstance().CURRENT_UI != null && RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE == UserInterfaceStates.LevelMap)
					{	
						GameEventManager.Instance.onEventUpdateSpecialOfferTimer(RYUtilities.timeDisplay(remainingDays));
					}
				}
			}
			else
			{
				updateOfferPackTimerLevelMap = false;
				GameEventManager.Instance.onEventCompleateSpecialOfferTimer();
			}
		}


	}

	/// <summary>
	/// Returns every started offer, including an expired one whose entry has not been deleted yet,
	/// because there is no time check here.
	/// </summary>
	public List<OFFER_DETAILS> GetAllAvailableOffersForShopScreen()
	{
		List<OFFER_DETAILS> ret_val = new List<OFFER_DETAILS>();
    	int count = m_offerDetailsStructBundleList.Count; 
		DateTime getEndDateTime = new DateTime(0);
		for(int i = 0 ; i < count ; i++)
		{
		    getEndDateTime = m_offerDetailsStructBundleList[i].m_OfferEndTime;
			if(getEndDateTime != new DateTime(0))
			{
				ret_val.Add(m_offerDetailsStructBundleList[i]);			
			}
		}

		return ret_val;
	}

/// <summary>
/// Same as GetIndexOfSpecialOfferToAutoDisplay but starts every unstarted offer and saves them in
/// one batch. It matches config entries to list entries by campaign id.
/// </summary>
public void SetEndTimeForAllOffer()
{
	if(RYConfigManager.SharedInstance().SpecialOfferDetailsBundle != null)
	{
		int index = -1 ;
		List<KeyValuePair<string, object>> updatedata = new List<KeyValuePair<string, object>>();
		foreach( KeyValuePair<string, object> dat in RYConfigManager.SharedInstance().SpecialOfferDetailsBundle)
		{
			Dictionary<string, object > m_offerDetail = dat.Value as Dictionary<string, object > ;
			int compaignID;
			index = int.TryParse(dat.Key, out compaignID) ? m_offerDetailsStructBundleList.FindIndex(o => o.mCompaignID == compaignID) : -1;
			if(index < 0)
			{
				continue;
			}
			if(m_offerDetail.ContainsKey("end_time") == false)
			{
				DateTime offerEndTime = System.DateTime.Now.Add(new TimeSpan(0, m_offerDetailsStructBundleList[index].mDurationMinuts, 0));
				m_offerDetail.Add("end_time", offerEndTime);
				OFFER_DETAILS m_offerdat = m_offerDetailsStructBundleList[index];
				m_offerdat.m_OfferEndTime = offerEndTime;
				m_offerDetailsStructBundleList[index] = m_offerdat;
				var pair = new KeyValuePair<string, object>(dat.Key, m_offerDetail);
				updatedata.Add(pair);
				RYRobinHoodEventManager.SharedInstance().OfferSeen(m_offerDetailsStructBundleList[index].mCompaignID);
			}
		}
		// All started offers are saved in one config update.
		if(updatedata.Count > 0)
		{
			UpdateDataBundle(updatedata);
		}
	}
}

/// <summary>
/// An index at or past the end returns the current time; an unstarted offer returns DateTime(0).
/// </summary>
public DateTime GetOfferEndTimeForIndex(int offerIndex)
{
	DateTime ret_val =(m_offerDetailsStructBundleList == null ||  offerIndex >= m_offerDetailsStructBundleList.Count) ? System.DateTime.Now : m_offerDetailsStructBundleList[offerIndex].m_OfferEndTime;
	return ret_val;
}

public OFFER_DETAILS GetOfferDetailForIndex(int offerIndex)
{
	// An out-of-range index throws ArgumentOutOfRangeException from the list indexer.
	OFFER_DETAILS ret_val = m_offerDetailsStructBundleList[offerIndex];
	return ret_val;
}

/// <summary>
/// Reloads with shouldLoadNewAd false, so an incoming offer does not start another request.
/// </summary>
public void UpdateDataBundleFromRobinHood(KeyValuePair<string, object> newdata)
{
	RYConfigManager.SharedInstance().UpdateDataBundleFromRobinHood(newdata);
	LoadSpecialOffers(false);
}
	
	
	/// <summary>
	/// Only saves to config and does not rebuild the list; callers update their list entries
	/// themselves.
	/// </summary>
	public void UpdateDataBundle(List<KeyValuePair<string, object>> newdata)
	{
	    RYConfigManager.SharedInstance().updateSpecialOfferDetailsBundle(newdata);
	}

	/// <summary>
	/// Keys are campaign ids as strings, matching the config keys.
	/// </summary>
	public void DeleteOffersFor(List<string> SpecialOfferKeysToDelete)
	{
		RYConfigManager.SharedInstance().RemoveSpecialOfferBundleFor(SpecialOfferKeysToDelete);
		LoadSpecialOffers(false);
	}
	
	
	public void CheckForSpecialOffers()
	{
		if(m_offerDetailsStructBundleList.Count < m_MAX_OFFER_COUNT)
		{
			RYRobinHoodEventManager.SharedInstance().CheckForSpecialOffersEvent();
		}
		else
		{
			RYUtilities.LogText("Canceling the offer request as we Already Has m_MAX_OFFER_COUNT Offers ");
		}
	}
	
	
	private void DeleteSingleOfferFor(int offerToDeleteCampaignID)
	{
		List<string> SpecialOfferKeysToDelete = new List<string>();
		SpecialOfferKeysToDelete.Add(offerToDeleteCampaignID.ToString());
		DeleteOffersFor(SpecialOfferKeysToDelete);
	}
	
	/// <summary>
	/// A deletion reload never requests offers, so the request is made here to refill the freed
	/// slot.
	/// </summary>
	public void OfferPurchased(int offerToDeleteCampaignID)
	{
		DeleteSingleOfferFor(offerToDeleteCampaignID);
		CheckForSpecialOffers();
	}

	public void Dispose()
	{
	}

}
