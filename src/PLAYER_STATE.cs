/// <summary>
/// Named player states; each value's number follows declaration order from zero.
/// </summary>
public enum PLAYER_STATE
{
	WAITING_START,
	NORMAL,
	PAUSED,
	IN_WATER,
	ENNEMI_HIT,
	DEAD,
	LEVEL_FINISHED,
	BLOWED,
	BLOWED_END,
	SPECIAL_JUMP,
	SPECIAL_JUMP_ANIMATION,
	SPECIAL_JUMP_END,
	BIG_JUMP,
	NEED_BIG_JUMP,
	WAITING
}
