using System.Collections.Generic;
using UnityEngine;

public static class Utils
{
    /// <summary>
    /// Returns the list's elements in a random order (Fisher-Yates, in place).
    /// </summary>
    public static List<T> Shuffle<T>(List<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            T tmp = list[i];
            list[i] = list[j];
            list[j] = tmp;
        }
        return list;
    }

    /// <summary>
    /// Today's date as a day number (days since year 1), the form the daily checks save.
    /// </summary>
    public static int Today()
    {
        return (int)(System.DateTime.Now.Date.Ticks / System.TimeSpan.TicksPerDay);
    }
}
