/*
 * One leaderboard row: rank, score, player name, picture url and level.
 */
using UnityEngine;
using System;

[System.Serializable]
public class LeaderboardScoreData : IComparable
{
    public int rank;
    public int level; 
    public int score;
    public string playerName;
    public string url;

    public LeaderboardScoreData(int rank, int score, string playerName, string url,int level)
    {
        this.rank = rank;
        this.score = score;
        this.playerName = playerName;
        this.url = url;
        this.level = level;
    }

    /// <summary>
    /// Orders by score, highest first: this row at 100 against another at 300 gives 200, so this
    /// row sorts later. An argument of any other type throws on the cast.
    /// </summary>
    public int CompareTo(object obj)
    {
        LeaderboardScoreData ld = (LeaderboardScoreData)obj;
        return ld.score - score;
    }
}
