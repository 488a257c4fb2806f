/// <summary>
/// Theme colour for one kind of building part; indexes ThemeColorManager.typeColors.
/// </summary>
public enum ThemeColorTypes
{
	None,
	Walls,
	Floor,
	Roof,
	DoorFrames,
	Grass
}
