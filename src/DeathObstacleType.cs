/// <summary>
/// Three obstacle outcomes; as an enum, Stumble is 0, Dazed 1 and Death 2.
/// </summary>
public enum DeathObstacleType
{
	Stumble,
	Dazed,
	Death
}
