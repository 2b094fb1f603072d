/// <summary>
/// Two enemy kinds; Charge is 0, the default value, and Appear is 1.
/// </summary>
public enum EnemyType
{
	Charge,
	Appear
}
