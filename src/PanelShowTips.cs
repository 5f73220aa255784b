/*
 * Queues text tips and shows them one at a time, at most one per showWordCD seconds. Each tip is a
 * pooled ShowWordTips child placed at rectTrans's anchored position. A tip removes and recycles
 * itself through the callback it is given. HideAll recycles every tip still showing and hides the
 * panel.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class PanelShowTips : MonoBehaviour
{
    public float showWordCD = 0.2f;
    public GameObject showWordTips;
    public RectTransform rectTrans;
    /// <summary>
    /// Time at which the next queued word may appear. Zero lets the first word show at once.
    /// </summary>
    float showWordTm=0;
    List<GameObject> specialAniList = new List<GameObject>();
    List<string> words = new List<string>();
    void Update()
    {
        if(words.Count>0)
        {
            if (Tool.time>=showWordTm)
            {
                showWordTm = showWordCD + Tool.time;
                SpawnWordTips(words[0]);
                words.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// Disabling drops the queued words and resets the timer, so words still queued when HideAll
    /// runs never appear.
    /// </summary>
    private void OnDisable()
    {
        showWordTm = 0;
        words.Clear();
    }

    public void ShowWordTips(string word)
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        words.Add(word);
    }
    void SpawnWordTips(string word)
    {
        GameObject go=Data.self.uiPool.SetSpawn(showWordTips, Vector3.zero, Quaternion.identity, transform);
        go.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(rectTrans.anchoredPosition3D.x, rectTrans.anchoredPosition3D.y, 0);
        specialAniList.Add(go);
        gameObject.SetActive(true);
        go.GetComponent<ShowWordTips>().ShowWordTip(word, () =>
        {
            specialAniList.Remove(go);
            Pool.SetRecycleOrDestroy(go);
        });
    }
    public void HideAll()
    {
        // Walks the list backwards so that removing entries does not skip any.
        for (int i = specialAniList.Count - 1; i >= 0; i--)
        {
            GameObject go = specialAniList[i];
            specialAniList.Remove(go);
            Pool.SetRecycleOrDestroy(go);
        }
        if (specialAniList.Count <= 0)
        {
            gameObject.SetActive(false);
        }
    }
}
