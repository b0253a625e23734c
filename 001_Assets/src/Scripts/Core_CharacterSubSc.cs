/*
 * Shows the character model. In the menu it stays at the pose recorded at Start. While a run
 * follows the runner, it copies GameInfo.PlayerT's position and rotation every frame.
 */
using System.Collections;
using UnityEngine;

// The visible character: sits on the altar in the menu, follows the runner during a run.
public class Core_CharacterSubSc : MonoBehaviour
{
    public float ScaleInTime = 0.3f;
    Vector3 HomePos;
    Vector3 HomeRot;
    bool Follow;

    void Start()
    {
        // DeActivateSubRun restores this pose when a run ends.
        HomePos = transform.position;
        HomeRot = transform.eulerAngles;
    }

    void Update()
    {
        if (!Follow) return;
        transform.position = GameInfo.PlayerT.position;
        transform.eulerAngles = GameInfo.PlayerT.eulerAngles;
    }

    public void AnimateGameStart()
    {
        // Hides the model by scaling it to zero; Anim_Spawn scales it back up.
        transform.localScale = new Vector3(0, 0, 0);
    }

    public IEnumerator AnimateCharChangeIn()
    {
        for (float t = 0; t < ScaleInTime; t += Time.deltaTime)
        {
            // The scale grows linearly: with ScaleInTime 0.3, it is 0.5 at t = 0.15.
            transform.localScale = new Vector3(1, 1, 1) * (t / ScaleInTime);
            yield return null;
        }
        // Ends at exactly 1, because the loop's last frame stops below 1.
        transform.localScale = new Vector3(1, 1, 1);
    }

    public void Anim_Spawn()
    {
        StartCoroutine(AnimateCharChangeIn());
    }

    public void ActivateSubRun()
    {
        Follow = true;
    }

    public void DeActivateSubRun()
    {
        Follow = false;
        transform.position = HomePos;
        transform.eulerAngles = HomeRot;
    }
}
