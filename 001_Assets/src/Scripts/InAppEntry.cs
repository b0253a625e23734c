/*
 * One in-app purchase entry: store reference IDs, display texts and texture, its type and a value.
 */
using System;

[Serializable]
public class InAppEntry
{
    public string ReferenceId = "";
    public string AndroidReferenceId = "";
    public string Description = "";
    public string SubDescription = "";
    public string DisplayPrice = "";
    public string BonusString = "";
    public string DisplayTexture = "";
    public InAppType Type;
    public int Value;
}
