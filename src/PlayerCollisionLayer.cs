/// <summary>
/// Collision layers 0–2; Count equals 3, which can serve as an array size.
/// </summary>
public enum PlayerCollisionLayer {
	Item = 0,
	Pickup = 1,
	NPC = 2,
	Count
};
