/*
 * Paints parts of a house with one flat vertex color per part. In Awake the walls, floor, each
 * hard floor, roof, door frames and grass each get their matching color field.
 * RandomizeInsideWallsColor only changes the stored wallColor, while the meshes are painted only
 * in Awake.
 */
using UnityEngine;

public class HouseCustomizer : VertexColoring {
	
	public Color32 wallColor;
	public GameObject walls;
	public Color32 floorColor;
	public GameObject floor;
	public Color32 hardFloorColor;
	public GameObject[] hardFloors;
	public Material hardFloorMaterial;
	public GameObject building;
	public Color32 roofColor;
	public GameObject roof;
	public GameObject buildingLODCube;
	public Color32 doorFrameColor;
	public GameObject doorFrames;
	public Color32 grassColor;
	public GameObject grass;
	
	public Color32[] wallColors;
	public Color32[] floorColors;
	public Material[] floorMaterials;
	public Color32[] hardFloorColors;
	public Material[] hardFloorMaterials;
	public Color32[] roofColors;
	public Color32[] grassColors;
	
	public void Awake () {
		if(grass != null){
			// MeshFilter.mesh hands back this object's own mesh copy, so the recoloring does not
			// spread to other objects sharing the asset. Every vertex gets the same color, and
			// each part below follows this pattern.
			Mesh mesh = grass.GetComponent<MeshFilter>().mesh;
			Color32[] colors = new Color32[mesh.vertices.Length];
			for(int vertexIndex=0; vertexIndex < colors.Length; vertexIndex++){
				colors[vertexIndex] = grassColor;
			}
			mesh.colors32 = colors;
		}
		
		if(doorFrames != null){
			Mesh mesh = doorFrames.GetComponent<MeshFilter>().mesh;
			Color32[] colors = new Color32[mesh.vertices.Length];
			for(int vertexIndex=0; vertexIndex < colors.Length; vertexIndex++){
				colors[vertexIndex] = doorFrameColor;
			}
			mesh.colors32 = colors;
		}
		
		if(walls != null){
			Mesh mesh = walls.GetComponent<MeshFilter>().mesh;
			Color32[] colors = new Color32[mesh.vertices.Length];
			for(int vertexIndex=0; vertexIndex < colors.Length; vertexIndex++){
				colors[vertexIndex] = wallColor;
			}
			mesh.colors32 = colors;
		}
		
		if(floor != null){
			Mesh mesh = floor.GetComponent<MeshFilter>().mesh;
			Color32[] colors = new Color32[mesh.vertices.Length];
			for(int vertexIndex=0; vertexIndex < colors.Length; vertexIndex++){
				colors[vertexIndex] = floorColor;
			}
			mesh.colors32 = colors;
		}
		
		// Every entry of hardFloors must be a non-null object with a MeshFilter, and each one gets
		// hardFloorColor.
		if(hardFloors != null){
			for(int hardFloorIndex=0; hardFloorIndex < hardFloors.Length; hardFloorIndex++){
				Mesh mesh = hardFloors[hardFloorIndex].GetComponent<MeshFilter>().mesh;
				Color32[] colors = new Color32[mesh.vertices.Length];
				for(int vertexIndex=0; vertexIndex < colors.Length; vertexIndex++){
					colors[vertexIndex] = hardFloorColor;
				}
				mesh.colors32 = colors;
			}
		}
		
		if(roof != null){
			Mesh mesh = roof.GetComponent<MeshFilter>().mesh;
			Color32[] colors = new Color32[mesh.vertices.Length];
			for(int vertexIndex=0; vertexIndex < colors.Length; vertexIndex++){
				colors[vertexIndex] = roofColor;
			}
			mesh.colors32 = colors;
		}
	}
	
		
	/// <summary>
	/// The int form of Random.Range excludes max, so (0, wallColors.Length) always gives a valid
	/// index, for example 0 to 3 for four colors.
	/// </summary>
	public int GetRandomNumber(int min, int max){
		return Random.Range(min,max);
	}
	
	/// <summary>
	/// Randomizes only the wall color.
	/// </summary>
	public void RandomizeAllColors(){
		RandomizeInsideWallsColor();
	}
	
	public void RandomizeInsideWallsColor(){
		// An empty wallColors leaves wallColor as it is.
		if(wallColors.Length > 0){
			wallColor = wallColors[GetRandomNumber(0,wallColors.Length)];
		}
	}
}
