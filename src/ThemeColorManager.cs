using UnityEngine;

/// <summary>
/// Holds the scene's theme colours, indexed by the theme enums; set up in Awake so colouring scripts
/// can read it in theirs when the manager comes first.
/// </summary>
public class ThemeColorManager : MonoBehaviour
{
  public static ThemeColorManager instance;

  public Color[] typeColors;
  public Color[] genericColors;

  void Awake()
  {
    instance=this;
  }

  void OnDestroy()
  {
    instance=null;
  }

  public Color GetColorByType(ThemeColorTypes passedType)
  {
    return typeColors[(int)passedType];
  }

  public Color GetColorByGenerics(ThemeColorGenerics passedGeneric)
  {
    return genericColors[(int)passedGeneric];
  }
}
