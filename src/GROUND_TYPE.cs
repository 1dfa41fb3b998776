/// <summary>
/// Stored as a number in PlayerStatus, so the order of these values matters.
/// </summary>
public enum GROUND_TYPE
{
	NORMAL,
	WOOD,
	WOOD_COLLAPSE
}
