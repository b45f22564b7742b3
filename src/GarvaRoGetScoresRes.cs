/*
 * Callback carrying a success flag and a list of GameLeaderboard entries.
 */
using System.Collections.Generic;
using UnityEngine;


public delegate void GarvaRoGetScoresRes(bool res, List<GameLeaderboard> lbs);
