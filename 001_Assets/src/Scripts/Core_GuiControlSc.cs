using UnityEngine;

// Shows the in-run HUD during a run.
public class Core_GuiControlSc : MonoBehaviour
{
    public GameObject Hud;

    public void ActivateGameGui()
    {
        Hud.SetActive(true);
    }

    public void DeactivateGameGui()
    {
        Hud.SetActive(false);
    }
}
