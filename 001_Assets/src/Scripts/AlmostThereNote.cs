using System;
using UnityEngine;

// One "almost there" note on the death screen.
[Serializable]
public class AlmostThereNote
{
    public string Icon = "";
    public string Descr = "";
    public Transform Trans;
    public TextMesh anim_text;
    public TextMesh anim_shadow;
    public Material anim_icon;
}
