// Stand-in for the project's Google Play Games events bridge (on "InAppControl"): events go nowhere.
using UnityEngine;

public class GameServiceEventsSc : MonoBehaviour {
	public void ReportEvent(GSEventType type, int count){
	}
}
