using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The scene's NPC prefabs by name, filled in Awake as ItemManager fills its items.
/// </summary>
public class NPCManager : MonoBehaviour
{
  public GameObject[] npcs;

  private static Dictionary<string, GameObject> _npcs;

  public static NPCManager thisInstance;

  void Awake()
  {
    _npcs=new Dictionary<string, GameObject>();
    for(int i=0; i<npcs.Length; i++)
    {
      if(!_npcs.ContainsKey(npcs[i].name))
      {
        _npcs.Add(npcs[i].name, npcs[i]);
      }
    }
    thisInstance=this;
  }

  void OnDestroy()
  {
    thisInstance=null;
  }

  public static GameObject GetNPC(string name)
  {
    if(_npcs==null) return null;
    if(!_npcs.ContainsKey(name)) return null;
    return _npcs[name];
  }
}
