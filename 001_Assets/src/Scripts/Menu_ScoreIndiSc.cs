using UnityEngine;

// The score menu: the last run's score, distance and souls.
public class Menu_ScoreIndiSc : MonoBehaviour
{
	public TextMesh[] ScoreText; // 0: score, 1: distance, 2: souls

	public void SetScores()
	{
		Core_SesStatControlSc SST = GameObject.Find("SceneControl").GetComponent<Core_SesStatControlSc>();
		ScoreText[0].text = SST.lastSession_Score.ToString();
		ScoreText[1].text = Mathf.FloorToInt(SST.lastSession_Distance) + " m";
		ScoreText[2].text = SST.lastSession_Souls.ToString();
	}
}
