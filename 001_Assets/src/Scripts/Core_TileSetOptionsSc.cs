using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class Core_TileSetOptionsSc : MonoBehaviour
{
  public float Length;
}
