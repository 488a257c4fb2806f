/*
 * At start, copies the inspector texture array into a static array for access from anywhere.
 */
using UnityEngine;

public class CommonTextureDatabase : MonoBehaviour
{
  public Texture2D[] textures;

  public static Texture2D[] _textures;
  // Use this for initialization
  void Start ()
  {
    _textures=(Texture2D[])textures.Clone();
  }
	
}
