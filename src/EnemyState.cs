/// <summary>
/// The four enemy states, from Idle to Dead.
/// </summary>
public enum EnemyState {
	Idle,
	Warned,
	AttackingRange,
	Dead
}
