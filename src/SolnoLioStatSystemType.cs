using UnityEngine;

public enum SolnoLioStatSystemType {
	NONE,
	GARVARO
}
