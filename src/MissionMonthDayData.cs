/*
 * Plain holder for one mission kind: its key, a format string that takes the target, and per-level
 * targets.
 */
using System;

public class MissionMonthDayData
{
    public string Type;
    public string Description;
    public int[] LevelData;

    public MissionMonthDayData(string type, string text, int[] data)
    {
        this.Type = type;
        this.Description = text;
        this.LevelData = data;
    }
}
