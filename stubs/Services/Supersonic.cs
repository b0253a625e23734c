// Stand-in for the Supersonic offerwall SDK: the offerwall is never available; the lifetime credit total is 0
// unless a test earns some (TotalCredits); getOfferwallCredits reports it a frame later to Core_InAppControlSc.UpdateSSGems.
using System.Collections;
using UnityEngine;

namespace Supersonic {
	public static class Agent {
		public static int TotalCredits;

		public static void start(){
		}
		public static void initRewardedVideo(string appKey, string userId){
		}
		public static void initOfferwall(string appKey, string userId){
		}
		public static bool isOfferwallAvailable(){
			return false;
		}
		public static void showOfferwall(){
		}
		public static void getOfferwallCredits(){
			Core_InAppControlSc iac = GameObject.Find("InAppControl").GetComponent<Core_InAppControlSc>();
			iac.StartCoroutine(ReportCredits(iac));
		}
		static IEnumerator ReportCredits(Core_InAppControlSc iac){
			yield return null;
			iac.UpdateSSGems(TotalCredits);
		}
	}
}
