/*
 * Static helpers that write player events to the console and, for deaths and level completions,
 * send Unity Analytics custom events. Died reads the current world and level from GameInformation
 * and sends them as one "world-level" string with the x and y position. CompletedLevel takes all
 * its values as arguments.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using Syrolin;

public class AnalyticsManager : MonoBehaviour {

    public static void RegisterPlayer(string deviceId, string platform)
    {
    }

    public static void Died(Vector3 position)
    {
        Debug.Log("player died at " + position);
        string eventName = "PlayerDied";
        IDictionary<string, object> eventParameters = new Dictionary<string, object>();
        // For example world 2 and level 5 are sent as "2-5"; the z coordinate is not sent.
        eventParameters.Add("world", GameInformation.Instance.CurrentWorldData.World + "-" + GameInformation.Instance.CurrentLevelData.Level);
        eventParameters.Add("x", position.x);
        eventParameters.Add("y", position.y);
        Analytics.CustomEvent(eventName, eventParameters);
    } 

    public static void CompletedLevel(int world, int level, int deaths, int restarts, float time)
    {
        Debug.Log("player completed level " + world + "-" + level + " in " + time);
        Debug.Log("player died " + deaths + " times and restarted " + restarts + " times");
        string eventName = "LevelCompleted";
        IDictionary<string, object> eventParameters = new Dictionary<string, object>();
        // The same "world-level" format as Died, so both events group by the same key.
        eventParameters.Add("world", world + "-" + level);
        eventParameters.Add("deaths", deaths);
        eventParameters.Add("restarts", restarts);
        eventParameters.Add("time", time);
        Analytics.CustomEvent(eventName, eventParameters);
    }

    public static void PostInformation(string url)
    {
        Debug.Log(url);
    }
}
