/// <summary>
/// Names the phases a boss moves between, from shooting through cooldown.
/// </summary>
public enum BossState {DiscShoot, BombShoot, WarmUp, Charge, CoolDown, FenceLowered}
