using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnitySplitForce;

[System.Serializable]
public class Core_InAppControlSc : MonoBehaviour {
	/// <summary>
	/// Becomes false when IniInApp starts and true only after ReciveList_Android has rebuilt and
	/// sorted LoadedInAppList, so it shows whether the store data for the current connection has
	/// loaded.
	/// </summary>
	public bool InAppReady = false;
	public List<InAppEntry> PredefinedInAppList;
	public List<InAppEntry> LoadedInAppList;
	public List<InAppEntry> CharactersInApp;
	Core_SesStatControlSc SSC;
	Core_CharacteReaderSc CR;
	PopUpControlSc PopC;
	/// <summary>
	/// Looks up its collaborators by scene object name, so objects named CharacterReader and
	/// PopupControl must exist when this runs. It also sets the verifier to checking so that the
	/// first reachability result arrives as a fresh status.
	/// </summary>
	public void Start () {
		CR = GameObject.Find("CharacterReader").GetComponent<Core_CharacteReaderSc>();
		PopC = GameObject.Find("PopupControl").GetComponent<PopUpControlSc>();
		AndroidGroup = GameObject.Find("AndroidNative");
		IRV = transform.GetComponent<InternetReachabilityVerifier>(); 
		IRV.status = InternetReachabilityVerifier.Status.checking;
	}
	public bool connectionEstablished = false;
	InternetReachabilityVerifier IRV;
	bool connUpdateLock = false;
	GameObject AndroidGroup;
	
	/// <summary>
	/// Gathers every product id to query, passes it to the billing handlers, then starts SFManager.
	/// IDs of two characters or fewer are skipped.
	/// </summary>
	public IEnumerator IniInApp(){
		InAppReady = false;
		string playKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
		List<string> AndroidSKU = new List<string>();
		foreach (InAppEntry entry in PredefinedInAppList){
			if (entry.AndroidReferenceId.Length > 2){				
					AndroidSKU.Add(entry.AndroidReferenceId);
			}
		}
		
		// A character is included when its InAppRefrence is longer than two characters, and the
		// value added is its AndroidInAppRefrence.
		foreach (Character character in CR.CharacterData){
			if (character.InAppRefrence.Length > 2){
				AndroidSKU.Add(character.AndroidInAppRefrence);
			}
		}

		// BroadcastMessage reaches this object and its children. The SKU list is sent before the
		// init message carrying the key.
		gameObject.BroadcastMessage("inBroadcast_ReciveBillingList", AndroidSKU);
		gameObject.BroadcastMessage("inBroadcast_initBilling", playKey);

		yield return new WaitForSeconds(1);

		Debug.Log("Internet Connecion: Retrieving product Data.");
		SFManager.Instance.initCallback = SplitforceInitialised;
		SFManager.Init("YOUR_SPLITFORCE_APP_ID", "YOUR_SPLITFORCE_API_KEY");
	}
	public void SplitforceInitialised(bool SFiniFailed, Hashtable SFiniHash) {
		
	}	
	/// <summary>
	/// Runs once every four seconds from Update. connUpdateLock makes any call that starts while
	/// another is still waiting return at once. The verifier is reset to checking and polled each
	/// frame until it reports a status.
	/// </summary>
	public IEnumerator ConnectionUpdate () {
		if(!connUpdateLock){
			connUpdateLock = true;
			IRV.status = InternetReachabilityVerifier.Status.checking;
			while(IRV.status == InternetReachabilityVerifier.Status.checking){
			  yield return null;
			}
			// Only a change of state does anything. A reachable result while disconnected marks
			// the connection as established and restarts IniInApp, so the product list is loaded
			// again after every reconnect. A not-reachable result while connected marks it as
			// lost.
			if(connectionEstablished){
				if(IRV.status == InternetReachabilityVerifier.Status.NotReachable){
					connectionEstablished = false;
					Debug.Log("Internet Connecion: Lost.");
				}
			}else{
				if(IRV.status == InternetReachabilityVerifier.Status.Reachable){
					connectionEstablished = true;
					Debug.Log("Internet Connecion: Established.");
					
					 StartCoroutine(IniInApp());
				}
			}
			connUpdateLock = false;
		}
	}
	float cuCallTimer = 0;
	public void Update () {
		// cuCallTimer starts at 0, so the first frame triggers a check. For example, at Time.time
		// 10.2 the next check becomes due after 14.2.
		if (cuCallTimer < Time.time){
			cuCallTimer = Time.time+4;
			StartCoroutine(ConnectionUpdate());
		}
	}
	public bool resiveLock = false;
	public bool InAppLock;
	/// <summary>
	/// Rebuilds both product lists from the store reply. resiveLock drops any reply that arrives
	/// while one is being processed.
	/// </summary>
	public void ReciveList_Android(List<GoogleProductTemplate> recivedList){
		if (!resiveLock){
			resiveLock = true;
			LoadedInAppList.Clear();
			CharactersInApp.Clear();
			Debug.Log("Product Data Recived:");
			foreach (GoogleProductTemplate entry in recivedList){
				InAppType type = 0;
				// The type comes from the text before the first underscore, so "gems_100" maps to
				// Gems. Any other prefix leaves type at the enum's zero value.
				string prodType = entry.SKU.Split('_')[0];
				if (prodType == "gems") type = InAppType.Gems;
				if (prodType == "soul") type = InAppType.Souls;
				if (prodType == "char") type = InAppType.Character;
				
				if ((type == InAppType.Gems)||(type == InAppType.Souls)){
					//Search for relevant predifined entery
					InAppEntry preEntry = null;
					foreach (InAppEntry PElement in PredefinedInAppList){
						if (PElement.AndroidReferenceId == entry.SKU){
							preEntry = PElement;
							break;
						}
					}
					if(preEntry == null) {
						Debug.Log("No predifined inApp entry was found for "+entry.title);
						continue;
					}					
					// InAppEntry is a reference type, since it is assigned null above. newEntry is
					// therefore the predefined entry itself, and its text and price are
					// overwritten in place.
					InAppEntry newEntry = preEntry;
					newEntry.Description = entry.title;
					newEntry.SubDescription = entry.description;
					newEntry.DisplayPrice = entry.price;
					newEntry.Description = newEntry.Description.Replace("(Spirit Run)", "");
					LoadedInAppList.Add(newEntry);
				}if(type == InAppType.Character){
					InAppEntry preEntry = new InAppEntry();
					preEntry.Description = entry.title;
					preEntry.SubDescription = entry.description;
					preEntry.DisplayPrice = entry.price;
					preEntry.AndroidReferenceId = entry.SKU;
					preEntry.Type = type;
					CharactersInApp.Add(preEntry);
				}
			}
			LoadedInAppList.Sort(InAppSort);
			InAppReady = true;
			resiveLock = false;
		}
	}
	
	/// <summary>
	/// Orders entries by ascending Value. For example, entries with values 500, 50 and 100 sort to
	/// 50, 100, 500.
	/// </summary>
	public int InAppSort(InAppEntry value1,InAppEntry value2){
		if (value1.Value > value2.Value) return 1;
		if (value1.Value == value2.Value) return 0;
		return -1;
	}
		
	/// <summary>
	/// Returns the LoadedInAppList index of the cheapest-valued entry of the type whose Value is at
	/// least trgValue, or -100 if none qualifies. With Gems values 50, 100 and 500 and a target of
	/// 80, the index of 100 is returned. On a tie, the first match is kept.
	/// </summary>
	public int GetClosestToValue(int trgValue, InAppType trgType){
		Debug.Log("Trying to find inapp with value: "+trgValue+" type : "+trgType);
		int best = -100;
		int cur = 0;
		foreach (InAppEntry val in LoadedInAppList){
			if (val.Type == trgType){
				if (val.Value >= trgValue){
					if (best != -100){
						if (LoadedInAppList[best].Value > val.Value){
							best = cur;
						}
					}else{
						best = cur;
					}
				}
			}
			cur++;
		}
		return best;
	}
	/// <summary>
	/// Same search as GetClosestToValue but with a strict comparison, so a target of 100 skips an
	/// entry worth exactly 100.
	/// </summary>
	public int GetMoreThenValue(int trgValue, InAppType trgType){
		Debug.Log("Trying to find inap with more then value: "+trgValue+" type : "+trgType);
		int best = -100;
		int cur = 0;
		foreach (InAppEntry val in LoadedInAppList){
			if (val.Type == trgType){
				if (val.Value > trgValue){
					if (best != -100){
						if (LoadedInAppList[best].Value > val.Value){
							best = cur;
						}
					}else{
						best = cur;
					}
				}
			}
			cur++;
		}
		return best;
	}
	public void BuyInApp(int index){
		StartCoroutine(BuyInApp(index,false));
	}
	/// <summary>
	/// Buys from CharactersInApp when character is true and from LoadedInAppList otherwise. The
	/// coroutine then waits for a billing callback to change transactionResult.
	/// </summary>
	public IEnumerator BuyInApp(int index, bool character){
		List<InAppEntry> trgList = null;
		if (!character) trgList = LoadedInAppList; else trgList = CharactersInApp;
		Debug.Log("InnApp Requested : "+trgList[index].Description);
		float timer = Time.time;
		InAppLock = true;
		#region implementations
		if (trgList[index].Type == InAppType.Gems ||trgList[index].Type == InAppType.Souls ||trgList[index].Type == InAppType.Character){
			gameObject.BroadcastMessage("inBroadcast_Purchase",trgList[index].AndroidReferenceId);
		}
		if (trgList[index].Type == InAppType.Restore){
			
		}
		#endregion
		// -100 means a result is pending. ResivedTransaction sets it to 1, and TransactionFaild
		// sets it to 2, only while it holds this value.
		transactionResult = -100;
		PopC.CallPopUp(4);
		float timeout = 0;
		while (transactionResult == -100){
			yield return null;
			timeout += Time.deltaTime;
			// After six seconds without a callback, the purchase is treated as failed.
			if (timeout > 6) 
				TransactionFaild();
		}
		StartCoroutine(PopC.ClosePopUp());
		// On success, InAppLock stays set and is released by CunsumeInApp once the reward has been
		// granted.
		if (transactionResult == 1) Debug.Log("Transaction Successfull, proceeding to consume InApp");
		if (transactionResult == 2){
			InAppLock = false;
			Debug.Log("Transaction Failed");
		}
		// Resetting to 0 makes any later callback for this purchase fall into the not-expected
		// branches.
		transactionResult = 0;
	} 
	public int transactionResult;
	public void TransactionFaild(){
		if (transactionResult == -100){
			transactionResult = 2;
		}else{
			Debug.Log("Recived failed transaction result when not expected.");
		}
	}
	public void TransactionFaild(string error){
		if (transactionResult == -100){
			transactionResult = 2;
		}else{
			Debug.Log("Recived failed transaction result when not expected.");
		}
	}
	public void CunsumeRecivedTransactions(List<GooglePurchaseTemplate> recivedList){
		foreach (GooglePurchaseTemplate transaction in recivedList){
			ResivedTransaction(transaction);
		}
	}
	
	/// <summary>
	/// Marks a pending purchase as successful, then looks the SKU up in LoadedInAppList first and
	/// CharactersInApp second. Only currency products get the inBroadcast_Consume message.
	/// </summary>
	public void ResivedTransaction(GooglePurchaseTemplate transaction){
		if (transactionResult == -100){
			transactionResult = 1;
		}
		Debug.Log("Android transaction resived:");
		int index = -100;
		int tmp = 0;
		foreach (InAppEntry val in LoadedInAppList){
			if (val.AndroidReferenceId == transaction.SKU){
				index = tmp;
				break;
			}
			tmp++;
		}
		if (index != -100){
			CunsumeInApp(index);
		gameObject.BroadcastMessage("inBroadcast_Consume",transaction.SKU);
			return;
		}
		tmp = 0;
		foreach (InAppEntry val in CharactersInApp){
			if (val.AndroidReferenceId == transaction.SKU){
				index = tmp;
				break;
			}
			tmp++;
		}
		if (index != -100){
			CunsumeInApp(index,true);
			return;
		}
		Debug.LogError("Transaction Error: Unable to find productIdentifier in InAppList and CharacterInApp");
	}
	public void CunsumeInApp(int Index){
		CunsumeInApp(Index,false);
	}
	/// <summary>
	/// Grants the reward for an entry, finding SceneControl the first time it is needed.
	/// </summary>
	public void CunsumeInApp(int Index, bool character){
		if (!SSC)
			SSC = GameObject.Find("SceneControl").GetComponent<Core_SesStatControlSc>();
		InAppEntry inApp = null;
		if (!character) inApp = LoadedInAppList[Index]; else inApp = CharactersInApp[Index];
		if (inApp.Type == InAppType.Gems){
			IntEnc playerGems = null;
			// Reads the stored total, using 0 when absent, adds the entry's Value and writes it
			// back. PlayerPrefs.Save flushes it to disk straight away.
			playerGems = IntEnc.DeSerializeFromStr("Player_Gems",0);
			playerGems += inApp.Value;
			playerGems.SerializeStr("Player_Gems");
			PlayerPrefs.Save();
			Debug.Log("InApp Consumed. InApp Value: "+inApp.Value+" Gems.");
		}
		if (inApp.Type == InAppType.Souls){
			IntEnc playerSouls = null;
			playerSouls = IntEnc.DeSerializeFromStr("Player_Souls",0);
			playerSouls += inApp.Value;
			playerSouls.SerializeStr("Player_Souls");
			PlayerPrefs.Save();
			Debug.Log("InApp Consumed. InApp Value: "+inApp.Value+" Souls.");
		}
		if (inApp.Type == InAppType.Character){
			Character trgCharacter = null;
			for (int i = 0; i < CR.CharacterData.Length; i++){
				if (CR.CharacterData[i].AndroidInAppRefrence == inApp.AndroidReferenceId){
					trgCharacter = CR.CharacterData[i];
					break;
				}
			}
			// Unlocks the character only when its Char_ flag is still 0. A character that is
			// already owned or not found both lead to the log below, and neither grants anything.
			if (trgCharacter != null && PlayerPrefs.GetInt("Char_"+trgCharacter.Name) == 0){
				PlayerPrefs.SetInt("Char_"+trgCharacter.Name,1);
				PlayerPrefs.Save();
				StartCoroutine(GameInfo.MainMenu.BuyCharacterAnim());
				trgCharacter.Bought = true;
				Debug.Log("InApp Consumed. Chaeracter Unlocked: "+trgCharacter.Name);
			}else{
				Debug.Log("Unable to find Character refrence from "+inApp.ReferenceId);
			}
		}
		// Runs for every type, so the stats refresh and InAppLock is released even if nothing was
		// granted.
		SSC.UpdateCurrentStats();
		InAppLock = false;
	}
	
	public bool RVActive = true;
	public void SetRVActive(bool trgState){
		RVActive = trgState;
	}
	/// <summary>
	/// trgGems is a running total. Only the part above the recorded "SS Gems" value is awarded. For
	/// example, with 30 recorded and a target of 50, 20 gems are added and 50 is stored. A target
	/// at or below the recorded value does nothing.
	/// </summary>
	public void UpdateSSGems(int trgGems){
		int curSsGems = PlayerPrefs.GetInt("SS Gems");
		if (curSsGems < trgGems){
			IntEnc playerGems = null;
			playerGems = IntEnc.DeSerializeFromStr("Player_Gems",0);
			playerGems += (trgGems-curSsGems);
			playerGems.SerializeStr("Player_Gems");
			PlayerPrefs.SetInt("SS Gems",trgGems);	
			PlayerPrefs.Save();
			if (!SSC)
				SSC = GameObject.Find("SceneControl").GetComponent<Core_SesStatControlSc>();
			SSC.UpdateCurrentStats();
		
			Debug.Log("Supersonic Award Consumed. Award Value: "+trgGems+" Gems.");
		}
	}
	public bool RVInProgress;
	public bool RVSuccessToken;
	/// <summary>
	/// Shows a rewarded video only if one is available, then waits until a callback clears
	/// RVInProgress, or 90 seconds pass.
	/// </summary>
	public IEnumerator CallRV(){
		if (Singleton<CommercialController>.Instance.IsRewardVideoAwailable()){
			RVInProgress = true;
			Singleton<CommercialController>.Instance.ShowRewardVideo(null);
			float timeout = 0;
			while(RVInProgress){
				yield return null;
				timeout +=Time.deltaTime;
				if (timeout > 90) RVviewFaild();
			}
		}
	}
	public void RVviewFaild(){
		RVInProgress = false;
	}
	/// <summary>
	/// RVSuccessToken is only ever set true in this class, by this method or by RVviewChange with
	/// status true. Nothing here resets it.
	/// </summary>
	public void RVviewSucced(){
		RVInProgress = false;
		RVSuccessToken = true;
	}
	public void RVviewChange(bool status){
		Debug.Log("Rewarded video whached="+status);
		if (status){
			RVInProgress = false;
			RVSuccessToken = true;
		}else{
			RVInProgress = false;
		}
	}
	
	public void Main () {
	}
}
	
#region Helper Classes
[System.Serializable]
public class PredefinedLevelData{
	public int Level;
	public LevelRewardObject[] LevelReward;
	/// <summary>
	/// Stores the given reward array itself, not a copy.
	/// </summary>
	public PredefinedLevelData(int iLevel, LevelRewardObject[] iLevelReward){
		Level = iLevel;
		LevelReward = iLevelReward;
	}
}
[System.Serializable]
public class LevelData{
	public LevelRewardObject[] LevelReward;
	public Challenge LevelChallange;
}
#endregion
