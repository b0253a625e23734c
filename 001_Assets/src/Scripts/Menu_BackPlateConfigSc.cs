/*
 * Builds the menu backdrop at run time from two Resources prefabs, all parented to a fresh
 * container under this object. Two slide plates are pinned to the top-left and bottom-left of the
 * menu camera's view, and one back plate to the top-left. DestroyMenuBackPlate removes that
 * container along with every plate in it, so it needs IniMenuBackPlate to have run first.
 */
#pragma warning disable 1591

[System.Serializable]
public class Menu_BackPlateConfigSc : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform[] BackPlateSlide;
    private UnityEngine.Camera GuiCam;
    public float BackSlideScale;
    public float BackSlideMoveUp;
    public float BackSlideMoveDown;
    public UnityEngine.Transform BackPlate;
    public float BackPlateScale;
    private UnityEngine.Transform MenuTrans;
	public Menu_BackPlateConfigSc()
    {
    }
    public virtual void IniMenuBackPlate()
    {
        // Looked up by name on each call, so an object named "Menu Camera" with a camera must
        // exist.
        GuiCam = UnityEngine.GameObject.Find("Menu Camera").camera;
        UnityEngine.GameObject menuObject = new UnityEngine.GameObject();
        MenuTrans = menuObject.transform;
        MenuTrans.parent = this.transform;
        MenuTrans.position = UnityEngine.Vector3.zero;
        BackPlateSlide = new UnityEngine.Transform[2];
        for(int i = 0; i < 2; i++)
        {
            BackPlateSlide[i] = (UnityEngine.Transform)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Menu/" + "BackPlate_Slide", typeof(UnityEngine.Transform)));
            BackPlateSlide[i].localPosition = UnityEngine.Vector3.zero;
            UnityEngine.Vector3 slidePos = BackPlateSlide[i].localPosition;
            slidePos.z = 1;
            BackPlateSlide[i].localPosition = slidePos;
            UnityEngine.Vector3 slideAngles = BackPlateSlide[i].localEulerAngles;
            slideAngles.x = 270;
            BackPlateSlide[i].localEulerAngles = slideAngles;
            UnityEngine.Vector3 slideScale = BackPlateSlide[i].localScale;
            // The slide is mirrored on x, then the whole scale is multiplied by BackSlideScale.
            // With a unit prefab scale and BackSlideScale 2, the result is (-2, 2, 2).
            slideScale.x = -1;
            BackPlateSlide[i].localScale = slideScale;
            BackPlateSlide[i].parent = MenuTrans;
            BackPlateSlide[i].name = "Menu BackSlide";
            BackPlateSlide[i].localScale = BackPlateSlide[i].localScale * BackSlideScale;
        }
        // The lower slide also gets z set to -BackSlideScale, which gives (-2, 2, -2) in that
        // example and mirrors it against the upper one.
        float flipZ = -1 * BackSlideScale;
        UnityEngine.Vector3 flipScale = BackPlateSlide[1].localScale;
        flipScale.z = flipZ;
        BackPlateSlide[1].localScale = flipScale;
        // Viewport z 1 places the slides one unit in front of the camera and overwrites the local
        // positions set in the loop.
        BackPlateSlide[1].position = GuiCam.ViewportToWorldPoint(new UnityEngine.Vector3(0f, 0f, 1f));
        BackPlateSlide[0].position = GuiCam.ViewportToWorldPoint(new UnityEngine.Vector3(0f, 1f, 1f));
        // Translate moves along each slide's own forward axis, so the direction of the shift
        // depends on the rotation set above.
        BackPlateSlide[0].Translate(UnityEngine.Vector3.forward * BackSlideMoveUp);
        BackPlateSlide[1].Translate(UnityEngine.Vector3.forward * BackSlideMoveDown);
        BackPlate = (UnityEngine.Transform)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Menu/" + "BackPlate", typeof(UnityEngine.Transform)));
        BackPlate.localPosition = UnityEngine.Vector3.zero;
        BackPlate.parent = MenuTrans;
        BackPlate.name = "BackPlate";
        BackPlate.localEulerAngles = new UnityEngine.Vector3(90, 180, 0);
        BackPlate.localScale = new UnityEngine.Vector3(BackPlateScale, BackPlateScale, BackPlateScale);
        // Viewport z 1.5 puts the back plate half a unit farther from the camera than the slides.
        BackPlate.position = GuiCam.ViewportToWorldPoint(new UnityEngine.Vector3(0f, 1f, 1.5f));
    }
    public virtual void DestroyMenuBackPlate()
    {
        UnityEngine.Object.Destroy(MenuTrans.gameObject);
    }
    public virtual void Main()
    {
    }
}
