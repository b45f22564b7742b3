using System;
using UnityEngine;

/// <summary>
/// The difficulty of the run and what it sets: CurrentDifficulty is the one picked for the run
/// (LevelStartPreferences), PreviousDifficulty the one of the run before; each difficulty has its
/// parameters (parametersByDifficulty, Easy to Nightmare), and the weather levels drawn depend on
/// the distance travelled (difficultyByDistance, by rising distance).
/// </summary>
public class DifficultyParameters : MonoBehaviorSingleton<DifficultyParameters>
{
	[Serializable]
	public class Parameters
	{
		/// <summary>
		/// Adrenaline bonus for destroying a trap.
		/// </summary>
		public float adrTrapDestroy = 10f;
	}

	[Serializable]
	public class DistanceStep
	{
		/// <summary>
		/// The distance from which this step applies.
		/// </summary>
		public float distance;

		public DifficultyByDistance difficulty = new DifficultyByDistance();
	}

	public Parameters[] parametersByDifficulty = new Parameters[] { new Parameters(), new Parameters(), new Parameters(), new Parameters() };

	public DistanceStep[] difficultyByDistance = new DistanceStep[] { new DistanceStep() };

	private DifficultyType currentDifficulty = DifficultyType.Easy;

	private DifficultyType previousDifficulty = DifficultyType.Easy;

	public DifficultyType CurrentDifficulty
	{
		get { return currentDifficulty; }
	}

	public DifficultyType PreviousDifficulty
	{
		get { return previousDifficulty; }
	}

	protected override void Initialize()
	{
		currentDifficulty = LevelStartPreferences.Difficulty;
		previousDifficulty = currentDifficulty;
	}

	/// <summary>
	/// A run starts: it takes the difficulty picked for it.
	/// </summary>
	public void Reset()
	{
		previousDifficulty = currentDifficulty;
		currentDifficulty = LevelStartPreferences.Difficulty;
	}

	public Parameters GetParametersByDifficulty()
	{
		int index = Mathf.Clamp((int)currentDifficulty, 0, parametersByDifficulty.Length - 1);
		return parametersByDifficulty[index];
	}

	/// <summary>
	/// The last step whose distance the player has reached in this run.
	/// </summary>
	public DifficultyByDistance GetDifficultyByDistance()
	{
		float travelled = CharHelper.GetAvatar().flags.travelledDistance;
		DistanceStep step = difficultyByDistance[0];
		foreach (DistanceStep candidate in difficultyByDistance)
		{
			if (candidate.distance <= travelled)
			{
				step = candidate;
			}
		}
		return step.difficulty;
	}
}
