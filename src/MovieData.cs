/*
 * Survives scene loads, starts loading the LoadUI scene asynchronously on Awake, and keeps a
 * first-play flag in PlayerPrefs as 0 or 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class MovieData : MonoBehaviour
{
    [NonSerialized]
    public ObscuredBool saveIsFirstPlay;

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);

        Application.LoadLevelAsync("LoadUI");
    }

    IEnumerator playMovie()
    {
        Application.LoadLevelAsync("LoadUI");
        yield return new WaitForSeconds(1f);
        // On first play the Hidden control mode gives no way to skip the movie; later plays use
        // CancelOnInput, so a touch ends it.
        if (saveIsFirstPlay)
        {
            saveIsFirstPlay = false;
            SetSaveData();
            Handheld.PlayFullScreenMovie("GuoBao.mp4", Color.black, FullScreenMovieControlMode.Hidden);
        }
        else
        {
            Handheld.PlayFullScreenMovie("GuoBao.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
        }
    }

    public void SetSaveData()
    {
        PlayerPrefs.SetInt("saveIsFirstPlay", (saveIsFirstPlay == false) ? 0 : 1);
    }

    public void SetLoadData()
    {
        // Defaults to 1, so a device with no saved value reads as a first play.
        saveIsFirstPlay = (PlayerPrefs.GetInt("saveIsFirstPlay", 1) == 1);
    }
}
