/// <summary>
/// Names the behaviour modes an enemy switches between, from idle to stunned.
/// </summary>
public enum EnemyState {ForceIdle, Idle, Hunt, Attack, Flee, Stunned}
