using UnityEngine;

// One line of the objectives list: the task text and its progress.
public class Menu_ObjectiveDisplaySc : MonoBehaviour
{
	public TextMesh Message;
	public TextMesh Counter;

	public void DisplayObjective(string msg, float counter, float limit, int index)
	{
		Message.text = (index + 1) + ". " + msg;
		Counter.text = counter >= limit ? "Done" : Mathf.FloorToInt(counter) + " / " + Mathf.FloorToInt(limit);
	}
}
