/// <summary>
/// Categories of placeable prefabs; BuilderObjects maps the popup labels to these.
/// </summary>
public enum PrefabCategories
{
	Architecture,
	GameLogic,
	Storage,
	Terrains,
	Decorations
}
