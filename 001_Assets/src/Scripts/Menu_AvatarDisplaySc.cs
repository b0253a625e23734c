/*
 * Shows the active character's portrait on this object's material and cross-fades to a new one
 * when the reader's active character changes, but only while no session is in progress. During a
 * fade the new portrait sits in _BlendTex while _Blend rises from 0. At the end it moves into
 * _MainTex.
 */
#pragma warning disable 1591

[System.Serializable]
public class Menu_AvatarDisplaySc : UnityEngine.MonoBehaviour
{
    private UnityEngine.Material myMat;
    private Core_CharacteReaderSc CR;
    private int CurrentCharacter;
    private bool ActiveAnim;
    private float Blend;
    private UnityEngine.Texture2D trgTex;
	public Menu_AvatarDisplaySc()
    {
        // -1 makes the first CheckLastCharacter call start a fade whenever ActiveChar is not -1.
        CurrentCharacter = -1;
    }
    public virtual void Start()
    {
        myMat = this.transform.renderer.material;
        CR = (Core_CharacteReaderSc)UnityEngine.GameObject.Find("CharacterReader").GetComponent(typeof(Core_CharacteReaderSc));
    }
    public virtual void Update()
    {
        if(!GameInfo.SessionInProgress)
        {
            this.CheckLastCharacter();
            this.UpdateAnimation();
        }
    }
    public virtual void CheckLastCharacter()
    {
        if(CurrentCharacter != CR.ActiveChar)
        {
            CurrentCharacter = CR.ActiveChar;
            this.AnimateTo(CR.GetCharTexture(CR.ActiveChar));
        }
    }
    public virtual void AnimateTo(UnityEngine.Texture2D newTex)
    {
        Blend = 0f;
        if(trgTex != null)
        {
            myMat.SetTexture("_MainTex", trgTex);
        }
        trgTex = newTex;
        myMat.SetTexture("_BlendTex", newTex);
        ActiveAnim = true;
    }
    public virtual void ChangeTo(UnityEngine.Texture2D newTex)
    {
        Blend = 0f;
        trgTex = newTex;
        myMat.SetTexture("_MainTex", newTex);
    }
    public virtual void UpdateAnimation()
    {
        if(ActiveAnim)
        {
            // Lerp never reaches 1, so the fade ends once Blend passes 0.96. At 60 fps each step
            // closes about 8% of the remaining gap, which takes about 37 frames.
            Blend = UnityEngine.Mathf.Lerp(Blend, 1f, UnityEngine.Time.deltaTime * 5f);
            if(!(Blend <= 0.96f))
            {
                Blend = 0f;
                ActiveAnim = false;
                myMat.SetTexture("_MainTex", trgTex);
            }
        }
        myMat.SetFloat("_Blend", Blend);
    }
    public virtual void Main()
    {
    }
}
