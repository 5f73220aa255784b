/*
 * Each time the object is enabled, freezes its Animator at speed zero, then restores normal speed
 * after the delay in seconds.
 */
using UnityEngine;
using System.Collections;

public class delayAnima : MonoBehaviour {
    
    public Animator anima;
    public float delay;

	void Start () 
    {
        
	}
	
	void Update () 
    {
	
	}
    void OnEnable()
    {
        anima = GetComponent<Animator>();
        anima.speed = 0;
        StartCoroutine(doplay());
    }
    IEnumerator doplay()
    {
        yield return new WaitForSeconds(delay);
        anima.speed = 1;
    }
}
