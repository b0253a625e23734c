/*
 * Plays a one-off intro as a coroutine. It blocks button input, scales the intro root to fit the
 * camera, and then drives each frame's position and material blend, plus a fading caption, from
 * animation curves over time. Next it fades a back plate, unblocks input, destroys the intro
 * objects, records completion in PlayerPrefs and messages the in-app controller. Clean discards
 * the intro without playing it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Menu_IntroControlSc : MonoBehaviour
{
    public Transform Root;
    public Camera Cam;
    public FrameAnimation[] IntroAnim;

    public Transform TextDisp;
    public AnimationCurve TextAnimPosX;
    public AnimationCurve TextAnimBlend;
    private Renderer BackPlate;

    public Transform[] scaleAnchors;

    public void Start()
    {
    }

    public IEnumerator StartIntro()
    {
        TextMesh TextDispRM = (TextMesh)TextDisp.GetComponent(typeof(TextMesh));
        GameInfo.BtnBlock = true;

        Root.gameObject.SetActive(true);

        for (int i = 0; i < IntroAnim.Length; i++)
        {
            // Each frame's material is cached once so the loop below can set _Blend on it every
            // tick.
            IntroAnim[i].FrameMat = IntroAnim[i].FrameTr.renderer.material;
        }

        ScaleRoot();

        // The timeline ends six seconds after the fourth frame starts, so IntroAnim needs at least
        // four entries.
        float totalTime = IntroAnim[3].StartTime + 6;
        float animTime = 0;

        while (animTime < totalTime)
        {
            animTime += Time.deltaTime;
            for (int i = 0; i < IntroAnim.Length; i++)
            {
                // Curves are read in time local to each frame: a frame with StartTime 3 at
                // animTime 4 is evaluated at 1.
                IntroAnim[i].FrameTr.localPosition = new Vector3(IntroAnim[i].Xpos.Evaluate(animTime - IntroAnim[i].StartTime), IntroAnim[i].FrameTr.localPosition.y, IntroAnim[i].FrameTr.localPosition.z);
                IntroAnim[i].FrameMat.SetFloat("_Blend", IntroAnim[i].Blend.Evaluate(animTime - IntroAnim[i].StartTime));
            }

            TextDisp.position = new Vector3(TextAnimPosX.Evaluate(animTime), TextDisp.position.y, TextDisp.position.z);
            TextDispRM.color = new Color(TextDispRM.color.r, TextDispRM.color.g, TextDispRM.color.b, TextAnimBlend.Evaluate(animTime));

            // The caption switches to its second message once ten seconds have passed.
            if (animTime <= 10)
                TextDispRM.text = "An ancient evil seeks to\ndestroy the world …";
            else
                TextDispRM.text = "Help the Spirit Guardians\nmaintain soul energy balance!";
            yield return null;
        }

        BackPlate = Root.FindChild("BackPlate").renderer;
        // The counter falls from 1 to 0 at 0.8 per second, about 1.25 seconds, so _Blend goes from
        // 20 down to 0.
        animTime = 1;
        while (animTime > 0)
        {
            animTime -= Time.deltaTime * 0.8f;
            BackPlate.material.SetFloat("_Blend", animTime * 20);
            yield return null;
        }

        GameInfo.BtnBlock = false;             
        Root.gameObject.SetActive(false);
        Destroy(Root.gameObject);
        Destroy(this.gameObject);

        PlayerPrefs.SetInt("IntroSuperDone", 1);
        ((Core_InAppControlSc)FindObjectOfType(typeof(Core_InAppControlSc))).BroadcastMessage("ConnectToPlaySertivce");             
    }

    public void Clean()
    {
        Destroy(Root.gameObject);
        Destroy(this.gameObject);
    }

    public void ScaleRoot()
    {
        float val;

        float posA = Cam.WorldToViewportPoint(scaleAnchors[0].position).y;
        float posB = Cam.WorldToViewportPoint(scaleAnchors[1].position).x;

        // The scale grows by 0.01 per pass until the first anchor reaches the top viewport edge or
        // the second reaches the left edge; it all happens within one frame.
        while (!(posA >= 1) && posB > 0)
        {
            val = Root.localScale.x;
            val = val + 0.01f;
            Root.localScale = new Vector3(val, val, val);

            posA = Cam.WorldToViewportPoint(scaleAnchors[0].position).y;
            posB = Cam.WorldToViewportPoint(scaleAnchors[1].position).x;
        }
    }

}
