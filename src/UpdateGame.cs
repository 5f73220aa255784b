/*
 * SetDataUpdate starts a coroutine that fetches Data.self.UpdateAddress; downloadWWW holds the
 * request only while it runs, then isDownload becomes success if the error is null or empty, else
 * fail.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 数据更新下载（选关界面的下载入口已关闭）
/// </summary>
public class UpdateGame : MonoBehaviour
{
    [NonSerialized]
    public WWW downloadWWW;
    [NonSerialized]
    public IsDownload isDownload;

    public void SetDataUpdate()
    {
        StartCoroutine(StartDownload());
    }

    IEnumerator StartDownload()
    {
        isDownload = IsDownload.unDownload;
        downloadWWW = new WWW(Data.self.UpdateAddress);
        yield return downloadWWW;
        isDownload = string.IsNullOrEmpty(downloadWWW.error) ? IsDownload.success : IsDownload.fail;
        downloadWWW = null;
    }
}
