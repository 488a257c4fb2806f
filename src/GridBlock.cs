/*
 * Swaps a grid block's look by turning on one child object chosen by name. Awake maps the items
 * array by object name, and SetGridBlockTypeByString deactivates every item before activating the
 * one whose name matches the requested type.
 */
using UnityEngine;
using System.Collections.Generic;

public class GridBlock : MonoBehaviour {
	
	public GameObject[] items;
	public string[] itemsNames;
	
    [System.NonSerialized]
    public string currentBlockType="Concrete";

    private Dictionary<string, GameObject> _items;

    private bool colliderEnabled;

    public static GridBlock thisInstance;



    void Awake() {
        _items = new Dictionary<string, GameObject>();
        for (int i = 0; i < items.Length; i++) {
            if (!_items.ContainsKey(items[i].name)) {
                _items.Add(items[i].name, items[i]);
            }
        }
    }

    void Start() {
        thisInstance = this;
    }

    public GameObject GetItemByName(string name) {
        if (_items == null) return null;
        if (!_items.ContainsKey(name)) return null;
        return _items[name];
    }
	
    public void SetGridBlockTypeByString(string passedBlockType)
    {
        Debug.Log("setting SetGridBlockType = " + passedBlockType);
        // A repeat of the current type is ignored and causes no deactivation.
        if (passedBlockType != currentBlockType)
        {
            currentBlockType = passedBlockType;
            DisabledAllTypes();
            UpdateBlockType();
        }
    }

	public void UpdateBlockType()
	{
        // Uses the indexer directly, so a type that matches no item name throws
        // KeyNotFoundException after all items were already turned off.
        _items[currentBlockType].SetActive(true);
	}
	
	
	private void DisabledAllTypes()
	{
		for(int x = 0; x < items.Length; x++)
		{
			items[x].SetActive(false);
		}
	}
	
	private void ToggleColliders()
	{
		// Flips the flag and then deactivates every item whatever its new value.
		colliderEnabled=!colliderEnabled;
		
		for(int x = 0; x < items.Length; x++)
		{
			items[x].SetActive(false);
		}
	}
}
