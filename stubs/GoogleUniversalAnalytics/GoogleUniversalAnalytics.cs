// Plain stand-in for the Google Universal Analytics plug-in: no server; a hit is printed.
using System;

public class GoogleUniversalAnalytics
{
    public void sendEventHit(string eventCategory, string eventAction, string eventLabel)
    {
        Console.WriteLine("analytics: " + eventCategory + "/" + eventAction);
    }
}
