/*
 * Tints this object's whole mesh with one vertex color in Awake when self is set. The color comes
 * from ThemeColorManager when a theme type or generic is chosen.
 */
using UnityEngine;

public class VertexColoring : MonoBehaviour {
	public ThemeColorTypes selfThemeType;
	public ThemeColorGenerics selfThemeGeneric;
	public bool self;
	public Color selfColor = Color.white;
	
	public void Awake () {
		// A theme type wins over a generic, and without a manager instance the inspector's
		// selfColor stays.
		if(selfThemeType != ThemeColorTypes.None && ThemeColorManager.instance != null){
			selfColor = ThemeColorManager.instance.GetColorByType(selfThemeType);
		}else if(selfThemeGeneric != ThemeColorGenerics.None && ThemeColorManager.instance != null){
			selfColor = ThemeColorManager.instance.GetColorByGenerics(selfThemeGeneric);
		}
		
		if(self){
			Mesh mesh = GetComponent<MeshFilter>().mesh;
			Color32[] colors = new Color32[mesh.vertices.Length];
			for(int vertexIndex=0; vertexIndex < colors.Length; vertexIndex++){
				colors[vertexIndex] = selfColor;
			}
			mesh.colors32 = colors;
		}
	}
	
}
