// Stand-in for the project's Google Play billing and games bridge (UnityScript, on "InAppControl").
// The store lists StoreListing (set by the scene); a purchase answers unpaid a frame later unless a test set
// PurchaseSucceeds; sign-in fails unless a test set SignInSucceeds. Reports are recorded while signed in.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AndroidNativeReciverJs : MonoBehaviour {
	public List<GoogleProductTemplate> StoreListing = new List<GoogleProductTemplate>();
	public bool gameServiceSigned;
	public bool SignInSucceeds;
	public bool PurchaseSucceeds;
	public List<string> Reported = new List<string>();
	List<string> registered = new List<string>();
	List<string> owned = new List<string>();

	public void ConnectToPlaySertivce(){
		gameServiceSigned = SignInSucceeds;
	}
	public void GetLeaderboards(){
		Debug.Log("Play Games: leaderboards");
	}
	public void GetAchivements(){
		Debug.Log("Play Games: achievements");
	}
	public void GetGiftBox(){
		Debug.Log("Play Games: gift box");
	}
	public void GetQuests(){
		Debug.Log("Play Games: quests");
	}
	public void ReportAchivement(string id){
		if (gameServiceSigned) Reported.Add(id);
	}
	public void CommitScoreTo_ScoreBoard(int score){
		if (gameServiceSigned) Reported.Add("score " + score);
	}
	public void CommitDistanceTo_DistanceBoard(int distance){
		if (gameServiceSigned) Reported.Add("distance " + distance);
	}

	void inBroadcast_ReciveBillingList(List<string> skus){
		registered = new List<string>(skus);
	}
	void inBroadcast_initBilling(string licenseKey){
		StartCoroutine(AnswerInit());
	}
	IEnumerator AnswerInit(){
		yield return null;
		List<GoogleProductTemplate> products = new List<GoogleProductTemplate>();
		foreach (GoogleProductTemplate p in StoreListing)
			if (registered.Contains(p.SKU)) products.Add(p);
		List<GooglePurchaseTemplate> purchases = new List<GooglePurchaseTemplate>();
		foreach (string sku in owned)
			purchases.Add(new GooglePurchaseTemplate { SKU = sku });
		Core_InAppControlSc iac = GetComponent<Core_InAppControlSc>();
		iac.ReciveList_Android(products);
		iac.CunsumeRecivedTransactions(purchases);
	}
	void inBroadcast_Purchase(string sku){
		StartCoroutine(AnswerPurchase(sku));
	}
	IEnumerator AnswerPurchase(string sku){
		yield return null;
		Core_InAppControlSc iac = GetComponent<Core_InAppControlSc>();
		if (PurchaseSucceeds){
			owned.Add(sku);
			iac.ResivedTransaction(new GooglePurchaseTemplate { SKU = sku });
		}else{
			iac.TransactionFaild("unpaid");
		}
	}
	void inBroadcast_Consume(string sku){
		owned.Remove(sku);
	}
}
