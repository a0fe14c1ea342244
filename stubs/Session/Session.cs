// Stand-in for the online sign-in and achievement service (not rebuilt here). It keeps in memory
// what the game sends it: the achievements earned and the user's variables.
using System.Collections.Generic;
using UnityEngine;

public class AchievementRef
{
    public string slug { get; private set; }

    public AchievementRef(string slug)
    {
        this.slug = slug;
    }
}

public class Session
{
    public static Session current = new Session();

    readonly Dictionary<string, string> userVariables = new Dictionary<string, string>();
    public readonly List<string> achievements = new List<string>();
    public bool online = true;

    public bool IsOnline()
    {
        return online;
    }

    public void SendAchievements(AchievementRef[] refs)
    {
        foreach (AchievementRef a in refs)
        {
            achievements.Add(a.slug);
            Debug.Log("Achievement sent: " + a.slug);
        }
    }

    public void SetUserVariable(string name, string value)
    {
        userVariables[name] = value;
    }

    public string GetUserVariable(string name)
    {
        string value;
        return userVariables.TryGetValue(name, out value) ? value : null;
    }
}

/// <summary>Shows the badges the session awards; this stand-in shows none.</summary>
public class BadgeNotifier : MonoBehaviour
{
    public bool HasProgressBadge()
    {
        return false;
    }

    public bool HasMotivationBadge()
    {
        return false;
    }
}

public static class CS2N
{
    public static bool showBadges = true;
}
