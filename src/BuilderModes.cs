/// <summary>
/// The builder's modes; BuilderManager shows only the current mode's gizmos.
/// </summary>
public enum BuilderModes
{
	None,
	Add,
	Edit,
	List,
	Map
}
