using UnityEngine;

/// <summary>
/// Key card variant that tints its card mesh from an optional color holder.
/// </summary>
public class KeyControllerCard : KeyController
{

	public GameObject keyCard;
  public ColorHolder keyCardColorObject;
  private Color keyCardColor;
  /// <summary>
  /// Hides the base itemID, so code holding a KeyController reference reads the base field, not
  /// this one.
  /// </summary>
  [System.NonSerialized] public new string itemID;

	// Use this for initialization
	void Start()
  {
		
    Vector3 tempCurrentPosition = transform.position;
    itemID="x"+((int)tempCurrentPosition.x).ToString()+"|"+"y"+((int)tempCurrentPosition.y).ToString()+"|"+"z"+((int)tempCurrentPosition.z).ToString();   
    // converts 123.00000, 456.0000, 9.35345 to this string: x123|y456|z9
    gameObject.name=itemID;
    
    if(keyCardColorObject!=null)
    {
      keyCardColor=keyCardColorObject.savedColor;
      // Assumes keyCard is assigned whenever a color holder is set.
      keyCard.GetComponent<Renderer>().material.color=keyCardColor;
    }

    // A card marked owned in the scene is hidden straight away at start, as in KeyController.
    if(isOwned)
    {
      CollectCard();
    }
	}

}
