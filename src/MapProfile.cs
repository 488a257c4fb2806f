/// <summary>
/// One map this client has: its ID, version, scene and song.
/// </summary>
[System.Serializable]
public class MapProfile {

	public string mapID = string.Empty;
	public string mapName = string.Empty;
	public int mapVersionNumber = 100;
	public string sceneName = string.Empty;
	public string songName = string.Empty;

}
