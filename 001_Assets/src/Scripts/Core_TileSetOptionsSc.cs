/*
 * Component holding a tile set's length as a value editable in the inspector.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Core_TileSetOptionsSc : MonoBehaviour
{
  public float Length;
}
