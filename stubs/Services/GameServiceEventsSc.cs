// Stand-in for the project's Google Play Games events bridge (on "InAppControl"): events are recorded, nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public class GameServiceEventsSc : MonoBehaviour {
	public Dictionary<GSEventType, int> Reported = new Dictionary<GSEventType, int>();

	public void ReportEvent(GSEventType type, int count){
		int sum;
		Reported.TryGetValue(type, out sum);
		Reported[type] = sum + count;
	}
}
