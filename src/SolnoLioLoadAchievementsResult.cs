using UnityEngine;
using System.Collections.Generic;

public delegate void SolnoLioLoadAchievementsResult(bool finishOk, string error, List<GameAchievement> gameAchs);
