using UnityEngine;

/// <summary>
/// The achievements component beside SolnoLioConfig, handed to the leaderboards and achievements
/// backend at startup. The game calls nothing on it.
/// </summary>
public class SolnoLioAchievements : MonoBehaviour
{
}
