/*
 * Defines one serialisable daily reward entry and a ScriptableObject asset holding a list of them,
 * which its constructor starts empty.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class DailyRewardSerialized
{
    public RewardType RewardType;
    public string RewardId;

    public Texture RewardObject;
    public int Day;
    public string DaySufix;
    public string DayOfTheWeek;
}

public class RewardList : ScriptableObject
{
    public List<DailyRewardSerialized> Rewards;

    public RewardList()
    {
        Rewards = new List<DailyRewardSerialized>();
    }
}
