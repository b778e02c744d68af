/// <summary>
/// A 2D point with an active flag.
/// </summary>
public class Waypoint {
	
	public float x;
	public float y;
	public bool active;
	
	public Waypoint(float x, float y, bool active) {
		this.x = x;
		this.y = y;
		this.active = active;
	}
}
