// Plain stand-ins for the ad services the scripts call: Unity Ads (UnityEngine.Advertisements) and
// the ad publisher's hook (gameConfigs). They show no ads.
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }
        public static void Initialize(string gameId) => isInitialized = true;
    }
}

/// <summary>The publisher's hook: mee is null unless one is enabled in a scene; runActions only
/// prints the page.</summary>
public class gameConfigs : MonoBehaviour
{
    public static gameConfigs mee;
    public const string MENU_page = "MENU_page";
    public const string INGAME_page = "INGAME_page";
    public const string LEVELCOMPLETE_page = "LEVELCOMPLETE_page";
    public const string LEVELFAIL_page = "LEVELFAIL_page";

    void OnEnable() => mee = this;
    void OnDisable() => mee = null;

    public void runActions(string page, int count) => Debug.Log("(ads) " + page);
}
