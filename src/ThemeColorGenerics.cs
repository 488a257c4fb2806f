/// <summary>
/// Generic theme colour; indexes ThemeColorManager.genericColors.
/// </summary>
public enum ThemeColorGenerics
{
	None,
	Primary,
	Secondary,
	Accent
}
