/*
 * Holds the persistent profile of the player: session counters, YR cash balance, lives and their
 * refill timer, owned and equipped quiver items, map and tutorial progression, a purchase
 * transaction log and the current competition. Most mutating methods end in SaveChanges, which
 * stamps the modification time, rewrites the whole profile to the XML file at
 * GameConfig.GetUserXMLPath and pushes a property snapshot to Swrve. A profile is either built
 * fresh with InitializeBeginner or loaded with CreateFromXML, which goes through ReadXml.
 * Progression must exist before any save, because the Swrve update reads it. Purchase methods
 * check the balance with CanBuyItem, log a transaction, debit through RemoveYRCash (which performs
 * the save) and then report through caller-supplied callbacks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Xml.Serialization;
using System.Globalization;

/// <summary>
/// User. Stores static information about the current user.
/// </summary>
public class User : IXmlSerializable
{	
	// Player identification.
	// *******************************************************************
	/// <summary>
	/// Date of the first session.
	/// </summary>
	protected DateTime __dateFirstSession;
	/// <summary>
	/// The date of last session.
	/// </summary>
	protected DateTime __dateLastSession;
	/// <summary>
	/// Gets the number of sessions.
	/// </summary>
	/// <value>The number of sessions.</value>
	protected int __nbSessions;
	/// <summary>
	/// Gets the total lifetime of the application.
	/// </summary>
	/// <value>The total lifetime.</value>
	protected int __lifetime;
	/// <summary>
	/// Gets the last modified date.
	/// </summary>
	/// <value>The last modified.</value>
	protected DateTime __lastModified;
	/// <summary>
	/// Version of our user definition
	/// </summary>
	protected int __version;
	
	
	// Game variables.
	// *******************************************************************
	/// <summary>
	/// Current amount of YR cash.
	/// </summary>
	protected int __yrCash;
	/// <summary>
	/// The number yrcash orders.
	/// </summary>
	protected int __nbYRCOrders;
	/// <summary>
	/// Current number of lives.
	/// </summary>
	protected int __nbLives;	
	
	
	/// <summary>
	/// Collection of user's transactions.
	/// </summary>
	protected List<UserTransaction> __transactions = new List<UserTransaction>();
	
	
	/// <summary>
	/// The quiver items unlocked.
	/// </summary>
	protected List<string> __quiverItems = new List<string>(); //equipement &objet &survolt
	/// <summary>
	/// The customisation.
	/// </summary>
	protected UserCustomization __customization = new UserCustomization();
	
	
	/// <summary>
	/// The progression.
	/// </summary>
	protected UserProgressionData __progression;
	
	
	// *******************************************************************
	// INDIVIDUAL TIMERS
	// *******************************************************************
	protected DateTime m_TimeSinceLastLife;
	
	
	// *******************************************************************
	// COMPETITION
	// *******************************************************************
	protected YRFullCompetition m_CurrentCompetition;
	/// <summary>
	/// Serialized competition text that the CurrentCompetition getter parses lazily when no
	/// competition object is held yet.
	/// </summary>
	private string m_CurrentCompetitionStringLoadedFromParse;
	/// <summary>
	/// Receives the text form of the current competition from SaveCurrentCompetitionToString.
	/// </summary>
	private string m_CurrentCompetitionStringSaved;





	#region Constructors
	/// <summary>
	/// Initializes a new instance of the <see cref="User"/> class.
	/// </summary>
	public User()
	{
		
	}
	#endregion
	
	
	#region Getter and Setters
	/// <summary>
	/// Gets the number of lives.
	/// </summary>
	/// <returns>The get number lives.</returns>
	public int GetNbLives()
	{
		// Raw counter, never negative after RemoveLives or SetLives because both clamp or reject
		// values below zero.
		return __nbLives;
	}
	#endregion
	
	#region Management
	/// <summary>
	/// YRCash getter.
	/// </summary>
	/// <returns>
	/// The y rc.
	/// </returns>
	public int GetYRCash()
	{
		// Balance after clamping in RemoveYRCash, so it is zero or more unless a negative value
		// was loaded from XML.
		return __yrCash;
	}
	#endregion

	// *******************************************************************
	// SAVE MANAGER
	// *******************************************************************
	protected void SaveChanges()
	{
		// Set before serializing so the written last_modified attribute reflects this save.
		__lastModified = DateTime.Now;
		
		// The file is written before Swrve is updated, so a failure in the Swrve call does not
		// lose the local save.
		SaveToXML();
		// Reads __progression, so this save path requires InitProgression or ReadXml to have run
		// first.
		UpdatePropertiesOnSwrve();
	}
	
	
	// *******************************************************************
	// User Migration (à appeler une fois après la creation depuis le XML)
	// *******************************************************************
	public void MigrateConfig(int _newVersion)
	{
		// Only the version number changes and nothing is saved here; the new version reaches disk
		// on the next SaveChanges.
		Debug.Log("[User] Migrate user from version " + __version + " to " + _newVersion);
		
		__version = _newVersion;
	}
	
	
	// *******************************************************************
	public void InitializeNewSession()
	{
		// Each session start records the current time as the last session and bumps the counter
		// before recomputing lifetime.
		__dateLastSession	= DateTime.Now;
		__nbSessions += 1;		
		// Lifetime counts whole days since the first session, truncated: 47 hours apart gives 1,
		// 48 hours gives 2.
		__lifetime			= (__dateLastSession - __dateFirstSession).Days;
		Debug.Log("[User] New session => nbSessions = " + __nbSessions + ", lifetime=" + __lifetime);
		

		// Persists the new session counters at once, so a crash later in the session still counts
		// it.
		SaveChanges();
	}
	/// <summary>
	/// Initializes the beginner user.
	/// </summary>
	public void InitializeBeginner(int _version)
	{
		// First session variables.
		// *******************************************************************
		__version 			= _version;
		// First and last session share the same start so lifetime computes to 0 until a later day.
		__dateFirstSession	= DateTime.Now;
		__dateLastSession	= DateTime.Now;
		// The first session counts as one, so the next InitializeNewSession call yields 2.
		__nbSessions		= 1;
		__lifetime			= 0;
		
		// Lives
		__nbLives = 20;
		// Starts the life refill timer from the moment the account is created.
		SetTimeSinceLastLife();

		// Initial YR Cash.
		__yrCash 		= 500;
		// The order count starts at zero; the starting grant is recorded only as a transaction and
		// is not counted as an order.
		__nbYRCOrders 	= 0;
		
		// Logs the 500 starting cash as a type 1 credit so the transaction history matches the
		// initial balance.
		AddTransaction(1, 500, "init");

		// Progression must exist before SaveChanges, since the Swrve update reads the last region
		// and spot from it.
		InitProgression();		
		InitQuiver();
		
		// Writes the complete beginner profile once, after every field is initialised.
		SaveChanges();
	}
	
	
	// *******************************************************************
	// YR CASH
	// *******************************************************************
	/// <summary>
	/// Adds the y rc.
	/// </summary>
	/// <param name="_amount">_amount.</param>
	public void AddYRCash(int _amount, string _productId)
	{
		// Zero and negative amounts are ignored entirely, so no order is counted and nothing is
		// saved.
		if(_amount > 0) 
		{
			__yrCash += _amount;
			// Every positive credit counts as one order, whatever its size.
			__nbYRCOrders += 1;
			
			// Subscribers are notified before the save, so listeners see the new balance right
			// away.
			UserBalanceManager.CallBalanceUpdateSubscribers();
			
			// Records the credit as type 1 with the product id as the item.
			AddTransaction(1, _amount, _productId);
			
			SaveChanges();
		}
	}
	
	/// <summary>
	/// Debits cash with a floor at zero and saves; purchase methods rely on this call to persist
	/// their earlier changes.
	/// </summary>
	public void RemoveYRCash(int _amount)
	{
		// Non-positive amounts do nothing, which also means no save happens for a zero price.
		if(_amount > 0) 
		{
			__yrCash -= _amount;
			// Clamps rather than failing: a balance of 300 minus 500 becomes 0.
			if(__yrCash < 0)
			{
				__yrCash = 0;
			}

			UserBalanceManager.CallBalanceUpdateSubscribers();

			SaveChanges();
		}
	}
	
	
	/// <summary>
	/// Appends to the in-memory log only; the entry reaches disk with the next SaveChanges.
	/// </summary>
	protected void AddTransaction(int _type, int _amount, string _item="")
	{
		UserTransaction newTransaction = new UserTransaction(_type, _amount, _item);
		__transactions.Add(newTransaction);
	}
	
	
	// *******************************************************************
	// LIVES
	// *******************************************************************
	/// <summary>
	/// Adds the lives.
	/// </summary>
	/// <param name='_n'>
	/// _n.
	/// </param>
	public void AddLives(int _n, bool _saveChanges = true)
	{
		// Non-positive counts are ignored, leaving the refill timer untouched.
		if(_n > 0)
		{
			__nbLives += _n;
			// Any gain of lives restarts the refill timer from now.
			SetTimeSinceLastLife();
			
			// BuyLives passes false so that the single save happens later inside RemoveYRCash.
			if(_saveChanges) SaveChanges();
		}
	}
	/// <summary>
	/// Removes the lives.
	/// </summary>
	/// <param name='_n'>
	/// _n.
	/// </param>
	public void RemoveLives(int _n)
	{
		// Non-positive counts leave lives and the timer unchanged.
		if(_n > 0) 
		{
			bool hardReset = false;
			// The timer restarts only when lives were exactly at the maximum before this removal,
			// so refilling starts counting from the moment the stock first drops below full.
			if(__nbLives == LifeManager.MaximumNumberOfLives)//volontaire de ne pas utiliser LifeManager.FullLives
				hardReset = true;
			
			if(hardReset)
				SetTimeSinceLastLife();
			
			// Subtracted after the full-stock check, since that check needs the count from before
			// the removal.
			__nbLives -= _n;
			
			// Clamps at zero: 2 lives minus 5 gives 0.
			if(__nbLives < 0) __nbLives = 0;
			
			SaveChanges();
		}
	}	
	/// <summary>
	/// Sets the lives.
	/// </summary>
	/// <param name='_n'>
	/// _n.
	/// </param>
	protected void SetLives(int _n)
	{
		// Negative values are rejected without saving; zero is accepted.
		if(_n >= 0)
		{
			__nbLives = _n;
			SaveChanges();
		}
	}
	
	
	// *******************************************************************
	// PROGRESSION
	// *******************************************************************
	/// <summary>
	/// Creates the progression of a new player.
	/// </summary>
	protected void InitProgression()
	{
		// Replaces any existing progression with a fresh new-player state.
		__progression = new UserProgressionData();
		__progression.InitNewPlayer();
	}
	
	//Les items ont été réduits au minimum nécessaire pour le jeu
	//Cette méthode n'a plus beaucoup de sens....
	protected void InitQuiver()
	{				
		// Adds four items to the owned list without saving each one; InitializeBeginner saves once
		// at the end.
		AddQuiverItem("bodyboard_zalnonor_yr_bodyboard_crescent_tail", false);
		AddQuiverItem("bodyboard_fins_zalnonor_yr_fins_delta_shape", false);
		AddQuiverItem("wetsuit_zalnonor_yr_boardshort_boardshort", false);
		AddQuiverItem("wetsuit_zalnonor_yr_tshirt_tshirt", false);
		
		// Arguments are product type, prefab id and product id, the same order EquipQuiverItem
		// uses; only three of the four owned items are equipped here.
		__customization.SetProductIDForProductType("bodyboard", "crescent_tail", "bodyboard_zalnonor_yr_bodyboard_crescent_tail");
		__customization.SetProductIDForProductType("bodyboard_fins", "delta_shape", "bodyboard_fins_zalnonor_yr_fins_delta_shape");
		__customization.SetProductIDForProductType("wetsuit", "boardshort", "wetsuit_zalnonor_yr_boardshort_boardshort");
	}

	/// <summary>
	/// No duplicate check is made here; BuyQuiverItem checks ownership before calling it.
	/// </summary>
	protected void AddQuiverItem(string _productId, bool _saveChanges = false)
	{
		__quiverItems.Add(_productId);
		
		if(_saveChanges)
		{
			SaveChanges();
		}
	}
	public bool IsQuiverItemOwned(string _productId)
	{
		// Exact, case-sensitive match on the product id string.
		return __quiverItems.Contains(_productId);	
	}
	public bool IsQuiverItemUsed(string _productId)
	{
		// With no customization object, nothing counts as equipped.
		if(__customization != null)
		{
			return __customization.IsProductEquipped(_productId);
		}
		return false;
	}
	/// <summary>
	/// Debits the price and adds the item if the balance covers it and the item is not owned yet;
	/// otherwise calls the failure or not-enough callback.
	/// </summary>
	public void BuyQuiverItem(string _productId, int _price, Action _cbOnSuccess, Action _cbOnFailure, Action _cbOnNotEnough = null)
	{
		// When no separate not-enough callback is given, the failure callback is used for that
		// case too.
		if(_cbOnNotEnough == null) {
			_cbOnNotEnough = _cbOnFailure;
		}
		
		// Checked before ownership, so an unaffordable item already owned reports not-enough
		// rather than already-owned.
		bool canBuyIt = CanBuyItem(_price);

		if(canBuyIt) {
			bool alreadyOwns = IsQuiverItemOwned(_productId);
			if(!alreadyOwns) {	
				// Saved by the RemoveYRCash call below, which saves only when the price is
				// positive.
				AddQuiverItem(_productId, false);
				// Recorded as type 2 with a negative amount, so purchases and credits can be
				// summed together.
				AddTransaction(2, -_price, _productId);
				
				RemoveYRCash(_price);
				AnalyticsManager.YRCPurchaseSuccess(_productId, _price);
				
				_cbOnSuccess.Invoke();
			} else {
				Debug.LogWarning("[User.BuyQuiverItem] Error: trying to buy "+_productId+" but user already owns it!");
				_cbOnFailure.Invoke();
			}
		} else {
			Debug.LogWarning("[User.BuyQuiverItem] Error: can't buy a product with price "+_price+", user doesn't have enough money!");
			AnalyticsManager.YRCPurchaseError(_productId, _price, AnalyticsManager.PURCHASE_ERROR_NOTENOUGHYRC);
			
			_cbOnNotEnough.Invoke();
		}

	}
	/// <summary>
	/// The price and life count come from GameConfig by pack id; a non-positive price is read as an
	/// unknown pack.
	/// </summary>
	public void BuyLives(string _packId, Action _cbOnSuccess, Action _cbOnFailure, Action _cbOnNotEnough = null)
	{
		if(_cbOnNotEnough == null) {
			_cbOnNotEnough = _cbOnFailure;
		}
		
		int price = GameConfig.LivesGetPrice(_packId);
		if(price > 0) {
			
			bool canBuyIt = CanBuyItem(price);
	
			if(canBuyIt) {
				int nbLivesInPack = GameConfig.LivesGetNbLives(_packId);
				// Passing false defers the save to RemoveYRCash so lives, transaction and debit
				// are written together.
				AddLives(nbLivesInPack, false);
				// Type 3 entry with a negative amount for the life pack.
				AddTransaction(3, -price, _packId);
				
				RemoveYRCash(price);
				
				AnalyticsManager.YRCPurchaseSuccess(_packId, price);
				
				Debug.Log("[User.BuyLives] SUCCESS for Pack="+_packId);
	
				_cbOnSuccess.Invoke();
			} else {
				Debug.LogWarning("[User.BuyLives] Error: can't buy a product with price "+price+", user doesn't have enough money!");
				AnalyticsManager.YRCPurchaseError(_packId, price, AnalyticsManager.PURCHASE_ERROR_NOTENOUGHYRC);
				
				_cbOnNotEnough.Invoke();
			}	
		} else {
			// Unknown packs call the plain failure callback and send no analytics event.
			Debug.LogWarning("[User.BuyLives] Error: trying to buy lives pack named "+_packId+" but we can't find it!");
			_cbOnFailure.Invoke();
		}
		
		
	}
	/// <summary>
	/// Debits a caller-computed total; the failure callback is only reached when no not-enough
	/// callback is given.
	/// </summary>
	public void BuyBoosters(int _totalPrice, Action _cbOnSuccess, Action _cbOnFailure, Action _cbOnNotEnough = null)
	{
		if(_cbOnNotEnough == null) {
			_cbOnNotEnough = _cbOnFailure;
		}
		
		bool canBuyIt = CanBuyItem(_totalPrice);

		if(canBuyIt) {
			// Type 4 entry with no item name, so the item defaults to an empty string.
			AddTransaction(4, -_totalPrice);
			
			RemoveYRCash(_totalPrice);
			
			_cbOnSuccess.Invoke();
		} else {
			Debug.LogWarning("[User.BuyBoosters] Error: can't buy boosts with price "+_totalPrice+", user doesn't have enough money!");
			
			_cbOnNotEnough.Invoke();
		}

	}

	/// <summary>
	/// Same flow as the other purchases with a fixed item id, recorded as transaction type 5.
	/// </summary>
	public void BuySkipBossRun(int _price, Action _cbOnSuccess, Action _cbOnFailure, Action _cbOnNotEnough = null)
	{
		if(_cbOnNotEnough == null) 
		{
			_cbOnNotEnough = _cbOnFailure;
		}
		
		bool canBuyIt = CanBuyItem(_price);

		if(canBuyIt) {
			AddTransaction(5, -_price, "boss_skip_wave");
			
			RemoveYRCash(_price);
			AnalyticsManager.YRCPurchaseSuccess("boss_skip_wave", _price);
			
			_cbOnSuccess.Invoke();
		} 
		else 
		{
			Debug.LogWarning("[User.BuyBoosters] Error: can't buy the skip boss run at price "+_price+", user doesn't have enough money!");
			AnalyticsManager.YRCPurchaseError("boss_skip_wave", _price, AnalyticsManager.PURCHASE_ERROR_NOTENOUGHYRC);
			
			_cbOnNotEnough.Invoke();
		}

	}
	
	/// <summary>
	/// Inclusive comparison: with 500 cash a price of 500 is affordable and 501 is not.
	/// </summary>
	protected bool CanBuyItem(int _price)
	{
		if(_price <= __yrCash) return true;
		
		return false;
	}
	
	
	/// <summary>
	/// Overwrites whatever product is set for the item's type and prefab, then saves.
	/// </summary>
	public void EquipQuiverItem(ShopProduct _item)
	{
		__customization.SetProductIDForProductType(_item.Type, _item.PrefabId, _item.Id);
		SaveChanges();
	}
	/// <summary>
	/// Clears the slot for the item's type and prefab, then saves.
	/// </summary>
	public void TakeOffQuiverItem(ShopProduct _item)
	{
		__customization.TakeOffProduct(_item.Type, _item.PrefabId);
		SaveChanges();
	}
	
	
	/// <summary>
	/// Gets the customization.
	/// </summary>
	/// <returns>
	/// The customization.
	/// </returns>
	public UserCustomization GetCustomization()
	{
		// Returns the live object, so changes made by callers affect the saved profile on the next
		// save.
		return __customization;
	}
	

	// *******************************************************************
	// MAP
	// *******************************************************************
	public void UnlockRegion(Enumerations.RegionID _regionID, bool _saveChanges=true)
	{
		// Callers unlocking several regions can pass false and save once at the end.
		__progression.UnlockRegion(_regionID);
		if(_saveChanges) SaveChanges();
	}
	public bool IsRegionUnlocked(Enumerations.RegionID _regionID)
	{
		return __progression.IsRegionUnlocked(_regionID);
	}
	public bool IsRegionUnlocked(RegionMap region)
	{
		// Delegates through the region's unique id.
		return IsRegionUnlocked(region.RegionUniqueID);
	}
	
	public void UnlockSpot(int _spotId, bool _saveChanges=true)
	{
		// The optional save works the same way as in UnlockRegion.
		__progression.UnlockSpot(_spotId);
		if(_saveChanges) SaveChanges();
	}
	public bool IsSpotUnlocked(int _spotId)
	{
		return __progression.IsSpotUnlocked(_spotId);
	}
	public bool IsSpotLocked(int _spotId)
	{
		// Exact negation of IsSpotUnlocked.
		return !IsSpotUnlocked(_spotId);
	}
	public bool IsSpotUnlocked(Spot spot)
	{
		return IsSpotUnlocked(spot.SpotUniqueID);
	}
	public SpotResult GetSpotResult(int _spotId)
	{
		return __progression.GetSpotResult(_spotId);
	}
	
	public int GetStarsInSpot(int _spotId)
	{
		return __progression.GetNbStarsForSpot(_spotId);
	}
	
	public int GetScoreInSpot(int _spotId)
	{
		return __progression.GetScoreForSpot(_spotId);
	}
	
	public void SetSpotResult(Enumerations.RegionID _regionId, int _spotID, SpotResult _result)
	{
		// Always saves, so every recorded spot result is persisted immediately.
		__progression.SetSpotResult(_regionId, _spotID, _result);
		SaveChanges();
	}
	
	
	// *******************************************************************
	// TUTO
	// *******************************************************************
	public bool IsTutorialRead(string _tutoKey)
	{
		return __progression.IsTutorialRead(_tutoKey);
	}
	
	public void FinishTutorial(string _tutoKey)
	{
		// Saves right away so a finished tutorial stays marked after a restart.
		__progression.FinishTutorial(_tutoKey);		
		SaveChanges();
	}
	

	#region XML SAVING AND LOADING
	/// <summary>
	/// Returns null when the file is missing or any read or parse error occurs; callers must handle
	/// null, for example by creating a beginner profile.
	/// </summary>
	public static User CreateFromXML()
	{
		string filePath = GameConfig.GetUserXMLPath();

		// Because User implements IXmlSerializable, Deserialize builds the object with the
		// parameterless constructor and fills it through ReadXml.
		var xmlSerializer = new XmlSerializer(typeof(User));
		
		try {
			// Load data oin the variables.
			Debug.Log("[User] Reading User XML at: " + filePath);
		
			if(!File.Exists(filePath))
			{
				Debug.LogWarning("[User] File not found at path: " + filePath);
				return null;
			}
			
			using (StreamReader reader = new StreamReader(filePath)) {
				User readUser = (User)xmlSerializer.Deserialize(reader);
				Debug.Log("[User] XML User is valid");
				
				return readUser;
			}
		} catch (Exception exception) {
			// Errors are logged and swallowed so a corrupt save leads to a null return instead of
			// an exception.
			Debug.LogError("[User] LoadUserFromXML : The process failed: {0}");
			Debug.LogError(exception.Message);
		}	
		
		return null;
	}
	/// <summary>
	/// Rewrites the whole file on each call; failures are logged and not rethrown, so the in-memory
	/// profile stays as it is.
	/// </summary>
	public void SaveToXML()
	{
		string filePath = GameConfig.GetUserXMLPath();

		var xmlSerializer = new XmlSerializer(typeof(User));
		try {
			// StreamWriter on a path truncates any existing file before the new XML is written.
			using (var stream = new StreamWriter(filePath)) {
				xmlSerializer.Serialize(stream, this);
			}
		} catch(Exception exception) {
			Debug.LogError ("[User] SaveUserFromXML : The process failed : "+ exception.ToString());
		}
		
	}
	#endregion

	public System.Xml.Schema.XmlSchema GetSchema()
	{
		// IXmlSerializable expects null here; no schema is provided.
		return null;
	}
	
	/// <summary>
	/// Any text the current culture accepts is returned as is; otherwise the invariant culture is
	/// tried, and that parse throws on failure.
	/// </summary>
	public static DateTime ParseSavedDate(string _text)
	{
		DateTime date;
		if(DateTime.TryParse(_text, out date))
			return date;
		return DateTime.Parse(_text, CultureInfo.InvariantCulture);
	}
	
	public void ReadXml(XmlReader _reader)
	{
		// Positions the reader on the User root element so its attributes can be read.
		_reader.MoveToContent();
		
		// Read attributes.
		__version				= int.Parse(_reader.GetAttribute("version"));
		// Dates were written with DateTime.ToString() in the current culture. They are read through
		// the current culture, then the invariant one, so a save written under another locale whose
		// text the invariant culture reads is kept.
		// Any parse failure throws, and CreateFromXML then logs it and returns null.
		__lastModified			= ParseSavedDate(_reader.GetAttribute("last_modified"));
		__dateFirstSession		= ParseSavedDate(_reader.GetAttribute("date_first_session"));
		__dateLastSession		= ParseSavedDate(_reader.GetAttribute("date_last_session"));
		// A missing attribute gives null and int.Parse throws, which CreateFromXML catches.
		__nbSessions			= int.Parse(_reader.GetAttribute("nb_sessions"));
		__lifetime				= int.Parse(_reader.GetAttribute("lifetime"));
		__nbLives				= int.Parse(_reader.GetAttribute("nb_lives"));
		m_TimeSinceLastLife		= ParseSavedDate(_reader.GetAttribute("time_since_last_life"));
		__yrCash				= int.Parse(_reader.GetAttribute("nb_yrcash"));
		__nbYRCOrders			= int.Parse(_reader.GetAttribute("nb_yrc_orders"));
		
		
		// Read Customization.
		_reader.ReadStartElement();
		XmlSerializer customizationSerializer = new XmlSerializer(typeof(UserCustomization));
		__customization = (UserCustomization)customizationSerializer.Deserialize(_reader);
		
		// Read quiver items.
		XmlSerializer quiverSerializer = new XmlSerializer(typeof(List<string>));
		// The list sits inside an extra QuiverItems wrapper element, which WriteXml adds around
		// it.
		_reader.ReadStartElement("QuiverItems");
		__quiverItems = (List<string>)quiverSerializer.Deserialize(_reader);
		_reader.ReadEndElement();
		
		// Read Progression.
		XmlSerializer progressionSerializer = new XmlSerializer(typeof(UserProgressionData));
		__progression = (UserProgressionData)progressionSerializer.Deserialize(_reader);
		
		
		// Read transactions
		UserTransaction transaction = null;
		XmlSerializer transactionSerializer = new XmlSerializer(typeof(UserTransaction));
		_reader.ReadStartElement("Transactions");
		// Reads transactions one by one until the next element is not a UserTransaction, which
		// allows an empty list.
		while(_reader.IsStartElement("UserTransaction"))
		{
			transaction = (UserTransaction)transactionSerializer.Deserialize(_reader);
			__transactions.Add(transaction);
		}
		_reader.ReadEndElement();
		
		// The competition block is optional because WriteXml emits it only when a competition
		// exists.
		if (_reader.IsStartElement("Competition"))
		{
			// Read last competition.
			XmlSerializer competitionSerializer = new XmlSerializer (typeof(YRFullCompetition));
			_reader.ReadStartElement("Competition");
			m_CurrentCompetition = (YRFullCompetition)competitionSerializer.Deserialize(_reader);
			_reader.ReadEndElement();
		}
		else
		{
			Debug.LogWarning("No competition in this save file");
		}
	}
	
	/// <summary>
	/// Writes attributes first and then child elements in a fixed order that ReadXml relies on.
	/// </summary>
	public void WriteXml(XmlWriter _writer)
	{
		// Write attributes.
		_writer.WriteAttributeString("version", __version.ToString());
		// Dates use the current culture's default format; ReadXml parses them back through
		// ParseSavedDate.
		_writer.WriteAttributeString("last_modified", __lastModified.ToString());
		_writer.WriteAttributeString("date_first_session", __dateFirstSession.ToString());
		_writer.WriteAttributeString("date_last_session", __dateLastSession.ToString());
		_writer.WriteAttributeString("nb_sessions", __nbSessions.ToString());
		_writer.WriteAttributeString("lifetime", __lifetime.ToString());
		_writer.WriteAttributeString("nb_lives", __nbLives.ToString());
		_writer.WriteAttributeString("time_since_last_life", TimeSinceLastLife.ToString());
		_writer.WriteAttributeString("nb_yrcash", __yrCash.ToString());
		_writer.WriteAttributeString("nb_yrc_orders", __nbYRCOrders.ToString());
		
		// Write Customization.
		XmlSerializer customizationSerializer = new XmlSerializer(typeof(UserCustomization));
		// Customization is written with no wrapper, matching the direct Deserialize call in
		// ReadXml.
		customizationSerializer.Serialize(_writer, __customization);
	
		// Write quiver items.
		XmlSerializer quiverSerializer = new XmlSerializer(typeof(List<string>));
		_writer.WriteStartElement("QuiverItems");
		quiverSerializer.Serialize(_writer, __quiverItems);
		_writer.WriteEndElement();
		
	
		// Write Progression stuff.
		XmlSerializer progressionSerializer = new XmlSerializer(typeof(UserProgressionData));
		progressionSerializer.Serialize(_writer, __progression);
		
		
		// The Transactions wrapper is always written, even for an empty log, because ReadXml
		// requires it.
		_writer.WriteStartElement("Transactions");
		XmlSerializer transactionSerializer = new XmlSerializer(typeof(UserTransaction));
		foreach(UserTransaction transaction in __transactions)
		{		
			transactionSerializer.Serialize(_writer, transaction);
		}
		_writer.WriteEndElement();
		
		// Omitted when no competition object is held, so such saves load with a warning instead of
		// a competition.
		if(m_CurrentCompetition != null)
		{
			XmlSerializer competitionSerializer = new XmlSerializer (typeof(YRFullCompetition));
			_writer.WriteStartElement("Competition");
			competitionSerializer.Serialize(_writer, m_CurrentCompetition);
			_writer.WriteEndElement();
		}
		

	}
	
	
	
	// *******************************************************************
	// USER TO SWRVE
	// *******************************************************************
	protected void UpdatePropertiesOnSwrve()
	{
		Debug.Log("[User] Update User on SWRVE");
		
		// All values are sent as strings; each save sends the full set, not only the changed ones.
		Dictionary<string, string> properties = new Dictionary<string, string>();
		
		properties["device_model"] = SystemInfo.deviceModel;
		properties["device_unique_id"] = SystemInfo.deviceUniqueIdentifier;
		
		properties["date_first_session"]  = __dateFirstSession.ToString();
		properties["date_last_session"]  = __dateLastSession.ToString();
		properties["nb_sessions"]  = __nbSessions.ToString();
		properties["lifetime"]  = __lifetime.ToString();

		properties["nb_lives"]  = __nbLives.ToString();
		properties["time_since_last_life"]  = m_TimeSinceLastLife.ToString();
		
		properties["nb_yrcash"]  = __yrCash.ToString();
		properties["nb_yrc_orders"]  = __nbYRCOrders.ToString();
		
		// Reads progression, so __progression must not be null when any save runs.
		properties["last_region_played"] = __progression.GetLastRegionPlayed().ToString();
		properties["last_spot_played"] = __progression.GetLastSpotPlayed().ToString();
		properties["last_region_unlocked"] = __progression.GetLastRegionUnlocked().ToString();
		properties["last_spot_unlocked"] = __progression.GetLastSpotUnlocked().ToString();
		
		// Pushes the whole snapshot to Swrve on every save.
		SwrveEventManager.UpdateUserProperties(properties);
	}
	
	
	// *******************************************************************
	// COMPÉTITION
	// *******************************************************************
	/// <summary>
	/// Saves the current competition to string.
	/// </summary>
	public void SaveCurrentCompetitionToString()
	{
		// Converts the held competition object through YRCompetitionLoader.
		m_CurrentCompetitionStringSaved = YRCompetitionLoader.CompetitionToString(m_CurrentCompetition);
	}
	
	// *******************************************************************
	// TRICKS
	// *******************************************************************
	public bool IsTrickUnlocked(Trick _trick)
	{
		// A null trick counts as locked.
		if(_trick == null)
		{
			return false;
		}		
		// Tricks with the default region value are available from the start.
		if(_trick.UnlockedAtRegion == default(Enumerations.RegionID))
		{
			return true;
		}
		
		return IsRegionUnlocked(_trick.UnlockedAtRegion);
	}
	public bool IsTrickUnlocked(YRTrickName _trickName)
	{
		// Resolves the name to a trick; a failed lookup falls into the null case above and reads
		// as locked.
		Trick trick = Trick.GetTrickFromTrickName(_trickName);
		return IsTrickUnlocked(trick);
	}
	
	
	// *******************************************************************
	// MANEUVERS
	// *******************************************************************
	//WARNING: GameplayManeuver is void, it's only a data class
	public bool IsManeuverUnlocked(YRGameplayManeuverName maneuverName)
	{
		GameplayManeuver maneuver = GameplayManeuver.GetManeuverFromName(maneuverName);
		// An unknown maneuver name logs an error and counts as locked.
		if(maneuver == null)
		{
			Debug.LogError("[IsTrickUnlocked] Can't get trick from this trickname : "+maneuverName);
			return false;
		}
		
		// Spot 0 marks a maneuver that needs no spot unlock.
		if(maneuver.UnlockedAtSpot == 0)
		{
			return true;
		}
		return IsSpotUnlocked(maneuver.UnlockedAtSpot);
	}
	
	// *******************************************************************
	// BOOSTERS
	// *******************************************************************
	public bool IsBoosterLocked(string boosterName)
	{
		return !IsBoosterUnlocked(boosterName);
	}
	/// <summary>
	/// Only the four named boosters depend on spot unlocks; any other name counts as unlocked, and
	/// boosterName must not be null because Equals is called on it.
	/// </summary>
	public bool IsBoosterUnlocked(string boosterName)
	{
		if(boosterName.Equals("boost_tube") || boosterName.Equals("boost_tube_max"))
		{
			return IsSpotUnlocked(104);
		}
		else if(boosterName.Equals("boost_trick") || boosterName.Equals("boost_trick_max"))
		{
			return IsSpotUnlocked(203);
		}
		return true;
	}
	
	
	// ****************************************************************************
	// LIFE
	// ****************************************************************************
	public DateTime TimeSinceLastLife
	{
		// Refill timer reference point, written by AddLives, RemoveLives at full stock and
		// InitializeBeginner.
		get { return m_TimeSinceLastLife; }
	}
	
	
	private void SetTimeSinceLastLife()
	{
		// Uses local time, like the session dates.
		m_TimeSinceLastLife = DateTime.Now;
	}
	
	public void SetTimeSinceLastLifeManually(DateTime time)
	{
		// Overrides the timer without saving; the value reaches disk on the next SaveChanges.
		m_TimeSinceLastLife = time;
	}
	
	
	
	public YRFullCompetition CurrentCompetition
	{
		get
		{
			// Parses the stored text only when no competition object is held; the result is
			// cached, so later reads skip parsing.
			if(m_CurrentCompetition == null && !string.IsNullOrEmpty(m_CurrentCompetitionStringLoadedFromParse))
				m_CurrentCompetition = YRCompetitionLoader.LoadCompetitionFromString(m_CurrentCompetitionStringLoadedFromParse);
			
			return m_CurrentCompetition;
		}
		// Sets the object directly and does not save it.
		set { m_CurrentCompetition = value; }
	}	
}
