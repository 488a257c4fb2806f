/*
 * Holds a name-to-prefab table of inspector items that the rest of the game can query statically,
 * plus a plain ItemProfile record.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemProfile
{
    public GameObject gameObject;
    public int itemTypeInt;
    public string itemTypeString = string.Empty;
}

public class ItemManager : MonoBehaviour {
	
	public GameObject[] items;

    private static Dictionary<string, GameObject> _items;

    public static ItemManager thisInstance;
	
	void Awake()
	{
        // The table is static, so the last ItemManager to run Awake replaces it; within one array,
        // the first item with a name wins.
        _items = new Dictionary<string, GameObject>();
        for(int i = 0; i < items.Length; i++)
        {
            if (!_items.ContainsKey(items[i].name))
            {
                _items.Add(items[i].name, items[i]);
            } 
        }
        thisInstance = this;
	}

    private void OnDestroy()
    {
        // Clears only the instance reference; the static table stays in place and GetItem keeps
        // working.
        thisInstance = null;
    }
	
	public static GameObject GetItem(string name)
	{
        // Returns null before any Awake or for an unknown name.
        if (_items == null) return null;
        if (!_items.ContainsKey(name)) return null;
        return _items[name];
    }
	
	
	public static void PlaySound(string passedName, float passedVolume)
	{
	}
	
}
