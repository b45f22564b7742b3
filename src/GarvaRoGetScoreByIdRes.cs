/*
 * Callback carrying a success flag and a single integer score.
 */
using UnityEngine;


public delegate void GarvaRoGetScoreByIdRes(bool res, int score);
