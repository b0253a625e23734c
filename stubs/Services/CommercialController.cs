// Stand-in for the project's ad manager (Chartboost, banner and rewarded-video SDKs): the banner state is kept,
// no interstitial is ever shown, and a rewarded video is unavailable and "not watched" unless a test set otherwise.
using UnityEngine;

public class CommercialController : Singleton<CommercialController> {
	public bool isChartBostOnScreen;
	public bool BannerShown;
	public int InterstitialsAsked;
	public bool RewardVideoAvailable;
	public bool RewardVideoWatched;

	void Awake(){
		InitInstance();
	}
	public void ShowBanner(){
		BannerShown = true;
	}
	public void HideBanner(){
		BannerShown = false;
	}
	public void EndUpAllCommercial(){
		BannerShown = false;
	}
	public void ShowUpInterstitial(){
		InterstitialsAsked++;
	}
	public bool IsRewardVideoAwailable(){
		return RewardVideoAvailable;
	}
	public void ShowRewardVideo(System.Action<bool> onDone){
		GameObject.Find("InAppControl").GetComponent<Core_InAppControlSc>().RVviewChange(RewardVideoWatched);
	}
}
