/*
 * Checks the particle system every 0.25 seconds, and once no particles remain alive, including
 * child systems, it hides or hands to Pool.SetRecycleOrDestroy either TargetObj or this object.
 * Checking starts in Start and restarts on each later enable.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class ParticleAutoDestroy : MonoBehaviour
{
	public GameObject TargetObj;
	public bool isOnlyHide;

	private ParticleSystem ThisParticleSystem;
	private bool isStarted;
	private static WaitForSeconds checkCdWFS = new WaitForSeconds(0.25f);

	private void Awake()
	{
		ThisParticleSystem = this.GetComponent<ParticleSystem>();
	}

	void OnEnable()
	{
		// The first enable happens before Start, so isStarted stops a second loop from starting
		// then.
		if (isStarted) StartCoroutine(CheckIfAlive());
	}

	// Use this for initialization
	void Start()
	{
		isStarted = true;
		StartCoroutine(CheckIfAlive());
	}

	private IEnumerator CheckIfAlive()
	{
		while (true)
		{
			yield return checkCdWFS;
			if (!ThisParticleSystem.IsAlive(true))
			{
				if (isOnlyHide)
				{
					if (TargetObj == null)
					{
						gameObject.SetActive(false);
					}
					else
					{
						TargetObj.SetActive(false);
					}
				}
				else
				{
					if (TargetObj == null)
					{
						Pool.SetRecycleOrDestroy(this.gameObject);
					}
					else
					{
						Pool.SetRecycleOrDestroy(TargetObj);
					}
				}
				// Each run of checks acts on the object only once.
				break;
			}
		}// while..
	}// CheckIfAlive..
}
