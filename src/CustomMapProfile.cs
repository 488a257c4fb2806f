/*
 * Plain serializable record of one map's metadata; its field defaults describe a brand-new map
 * until a load or the builder overwrites them.
 */
using UnityEngine;
using System; // for datetime

[System.Serializable]
public class CustomMapProfile{

	public long mapID;
	
	public string mapName = "New Map";
	public int mapUseCount;

	public GameManager.GameModeTypes mapGameMode = GameManager.GameModeTypes.TDM;

	public bool mapIsPublic = true;

	public DateTime mapCreationDate;
	public DateTime mapUpdateDate;

	public int mapBuilderVer = 100;
	public string mapCreator = string.Empty;

}
