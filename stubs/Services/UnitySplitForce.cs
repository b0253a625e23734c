// Stand-in for the SplitForce A/B analytics SDK: Init answers through initCallback; each experiment gives one
// variation that records the goals tracked on it.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnitySplitForce {
	public class SFManager {
		static SFManager instance;
		public static SFManager Instance {
			get { if (instance == null) instance = new SFManager(); return instance; }
		}
		public Action<bool, Hashtable> initCallback;
		public Dictionary<string, SFVariation> Experiments = new Dictionary<string, SFVariation>();

		public static void Init(string appId, string apiKey){
			Instance.initCallback(false, new Hashtable());
		}
		public SFVariation getExperiment(string name){
			if (!Experiments.ContainsKey(name)) Experiments[name] = new SFVariation();
			return Experiments[name];
		}
	}

	public class SFVariation {
		public Dictionary<string, float> Goals = new Dictionary<string, float>();

		public void trackQuantifiedGoal(string goal, float quantity){
			float sum;
			Goals.TryGetValue(goal, out sum);
			Goals[goal] = sum + quantity;
		}
		public void endVariation(){
		}
	}
}
