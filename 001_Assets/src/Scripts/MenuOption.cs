/*
 * Serializable menu entry holding an option type, an instruction value and three description
 * strings.
 */
using System;

[System.Serializable]
public class MenuOption
{
  public MenuOptionType Type;
  public int typeInstruction;
  public string mainDescr;
  public string subDescr;
  public string btnDescr;
}
