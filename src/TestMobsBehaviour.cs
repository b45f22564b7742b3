using UnityEngine;

/// Persistent behaviour that is not destroyed between scene switches.
/// This stores behaviour related to the MenuTestMobs scene.
public class TestMobsBehaviour : MonoBehaviorSingleton<TestMobsBehaviour>
{
    /// <summary>
    /// Kept across scene loads so the test settings survive switching into the game.
    /// </summary>
    protected override void Initialize()
    {
        DontDestroyOnLoad(gameObject);
    }

    public bool testAsCompletedAndWon;
    public FredMobData testMobData;
}
