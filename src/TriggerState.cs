/// <summary>
/// Track piece kinds; Player_Controller takes a corner only on the three turn kinds.
/// </summary>
public enum TriggerState
{
	straight,
	turnLeft,
	turnRight,
	turnLeftOrRight,
	straightAway,
	none,
	postTurn
}
