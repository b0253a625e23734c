// Replacement for the InternetReachabilityVerifier asset (on "InAppControl"): a check ends within a frame,
// answered from the device's network state Application.internetReachability (set by the host).
using UnityEngine;

public class InternetReachabilityVerifier : MonoBehaviour {
	public enum Status { checking, Reachable, NotReachable }
	public Status status;

	void Update(){
		if (status == Status.checking)
			status = Application.internetReachability == NetworkReachability.NotReachable ? Status.NotReachable : Status.Reachable;
	}
}
