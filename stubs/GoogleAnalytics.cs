// Stand-in for the Google Analytics plug-in: it sends nothing, it prints the screens logged.
using System;
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
    public static GoogleAnalytics instance;

    void Awake() { instance = this; }

    public void LogScreen(string title) { Console.Out.WriteLine("GoogleAnalytics: screen " + title); }
}
