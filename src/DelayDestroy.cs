/*
 * Hands this GameObject to Pool.SetRecycleOrDestroy after delayTime seconds, starting a new
 * countdown each time it is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DelayDestroy : MonoBehaviour {
    public float delayTime;
    void OnEnable() {
        StartCoroutine(StartDestroy());
    }

    IEnumerator StartDestroy() {
        // WaitForSeconds counts scaled time, so Time.timeScale changes stretch the delay.
        yield return new WaitForSeconds(delayTime);
        Pool.SetRecycleOrDestroy(gameObject);
    }
}
