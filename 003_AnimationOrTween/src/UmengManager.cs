/*
 * Reports app lifecycle to Umeng Analytics: resume at start, alternating pause and resume on each
 * pause callback, and process kill on quit.
 */
using System;
using UnityEngine;

public class UmengManager : MonoBehaviour
{
    /// <summary>
    /// Starts true so the first pause callback reports a pause; each callback then flips it.
    /// </summary>
    private bool isPause = true;
    private void Start()
    {
        UnityEngine.Object.DontDestroyOnLoad(base.transform.gameObject);
        Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
    }

    private void OnApplicationPause()
    {
        if (isPause)
        {
            Umeng.Analytics.onPause();
        }
        else
        {
            Umeng.Analytics.onResume(Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
        }
        isPause = !isPause;
    }

    private void OnApplicationQuit()
    {
        Umeng.Analytics.onKillProcess();
    }
}
