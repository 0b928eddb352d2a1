/*
 * Serializable record of a track's display name, scene name and lap count; the constructor takes
 * the track name first.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class raceTrack
{
    public string sceneName;
    public string trackName;
    public int laps;

    public raceTrack(string tn, string sn, int lps)
    {
        sceneName = sn;
        trackName = tn;
        laps = lps;
    }
}
