// Stand-ins for the outside services that the game calls: Google Analytics, Obtavel's push service and
// the interstitial ads (C_StartGoogle). Each prints one line of what it was asked; no ad is shown.
using UnityEngine;

public class GoogleAnalytics
{
    public static GoogleAnalytics Instance { get; } = new GoogleAnalytics();

    public void LogScreen(string title) => Engine.Show("analytics: screen \"" + title + "\"");
}

public class ObtavelPushService
{
    public static ObtavelPushService Instance { get; } = new ObtavelPushService();

    public void PSInit(string icon, string title, string text) => Engine.Show("push service: set up (" + icon + ", \"" + title + "\")");
}

public static class C_StartGoogle
{
    public static void f_InterStart() => Engine.Show("interstitial ad (stand-in: none shown)");
}
