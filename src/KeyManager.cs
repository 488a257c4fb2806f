/*
 * In Awake, indexes the inspector key list by each key object's GameObject name, as that name
 * stands at that moment, so GetKey can find a DoorKey by name. It also creates one ownership flag
 * per key color. The static instance is assigned later, in Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class KeyManager : MonoBehaviour
{
  public static KeyManager thisInstance;
	public DoorKey[] keys;

  private static Dictionary<string, DoorKey> _keys;
  /// <summary>
  /// Eight colors; keyOwnership is sized from this array.
  /// </summary>
  public static Color[] keyColors = new []
  {
    Color.black,
    Color.white,
    Color.yellow, 
    Color.gray, 
    Color.red, 
    Color.blue, 
    Color.green,
    Color.magenta
  };

  public static bool[] keyOwnership;

	void Awake ()
  {
    _keys = new Dictionary<string, DoorKey>();

		
		for (int i = 0; i < keys.Length; i++)
    {
      keys[i].name=keys[i].keyObject.name;
			// The first key with a given name wins; later keys with the same name are left out of
			// the lookup.
			if (keys[i] != null && !_keys.ContainsKey(keys[i].name))
      {
				_keys.Add(keys[i].name, keys[i]);
			}
		}

    // One flag per keyColors entry, eight in all, each starting false.
    keyOwnership = new bool[keyColors.Length];
    for (int i = 0; i < keyColors.Length; i++)
    {
      keyOwnership[i] = false;

    }

	}

  void Start ()
  {
    thisInstance=this;
  }

  public static DoorKey GetKey(string name) {
		// Returns null before Awake has run, and also for names that are not in the lookup.
		if (_keys == null) return null;


		if (!_keys.ContainsKey(name))
    {
			return null;
		}
		return _keys[name];
	}

  public enum KeyIdentifier
  {
    None = 0,
    All = 1,
    Gold = 2,
    Silver = 3,
    Red = 4,
    Blue = 5,
    Green = 6,
    Magenta = 7
  }


}

[System.Serializable]
public class DoorKey
{

  public KeyController keyObject;
  public KeyManager.KeyIdentifier keyIdentifier;
  [System.NonSerialized] public string name=string.Empty;

}
