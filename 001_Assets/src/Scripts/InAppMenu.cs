/*
 * Groups the root, texts, buttons, header and scalable transforms of one menu, assigned in the
 * inspector.
 */
using UnityEngine;
using System;

[System.Serializable]
public class InAppMenu
{
  public GameObject Root;
  public TextMesh[] MenuText;
  public Menu_BtnSc[] MenuBtn;
  public Menu_BtnSc CancelBtn;
  public TextMesh HeaderText;
  public Transform[] ScalebleElements;
}
