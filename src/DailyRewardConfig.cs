using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The daily reward calendar (Resources "Config/DailyRewardConfig"), one entry per day in order.
/// </summary>
public class DailyRewardConfig : ScriptableObject
{
    public List<DailyRewardConfigData> Record;
}
