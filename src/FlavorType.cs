/// <summary>
/// Track flavors with fixed values 0 to 4, Cliff through Temple.
/// </summary>
public enum FlavorType
    {
		Cliff = 0,
	Flat = 1,
	Lake = 2,
	Cave = 3,
	Temple = 4

    }
