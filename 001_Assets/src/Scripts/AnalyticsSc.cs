/*
 * Reports the result of the "Difficulty Experiment" split test through the SplitForce SDK, unless
 * SwitchOff is set. Each report records one quantified goal with value 1 and then ends the
 * variation. If the manager finds no experiment, nothing is tracked.
 */
using System;

[Serializable]
public class AnalyticsSc : UnityEngine.MonoBehaviour
{
	public bool SwitchOff;

	private Core_CharacterControllerSc CC;

	private Core_CoinControlSc CoinC;

	public virtual void Start()
	{
	}

	public virtual void ReciveExperiment()
	{
	}

	public virtual void ReportExperiment()
	{
		if (!SwitchOff)
		{
			UnitySplitForce.SFVariation e = UnitySplitForce.SFManager.Instance.getExperiment("Difficulty Experiment");
			if (e != null)
			{
				e.trackQuantifiedGoal("Run Session", 1);
				e.endVariation();
				UnityEngine.Debug.Log("Experement Reported.");
			}
			else
			{
				UnityEngine.Debug.Log("Unable to report Experement.");
			}
		}
	}

	public virtual void ReportGemExperiment()
	{
		if (!SwitchOff)
		{
			UnitySplitForce.SFVariation e = UnitySplitForce.SFManager.Instance.getExperiment("Difficulty Experiment");
			if (e != null)
			{
				// This uses the same experiment as ReportExperiment but records a purchase goal,
				// and logs nothing.
				e.trackQuantifiedGoal("SpiritRun Bought", 1);
				e.endVariation();
			}
		}
	}

	public virtual void Main()
	{
	}
}
