/*
 * Holds one color set in the inspector, which key card code reads as its tint.
 */
using UnityEngine;

public class ColorHolder : MonoBehaviour
{

  public Color savedColor;

}
