/*
 * Hides its own GameObject and reactivates it delayTime seconds later through Invoke, either from
 * Start when IsStartShow is set or on each ShowEffect call; StopEffect hides it and cancels that
 * pending reactivation.
 */
using UnityEngine;

/// <summary>
/// Delay.
/// </summary>
public class Delay : MonoBehaviour
{
	public bool IsStartShow = false;
	
	[HideInInspector]
	public GameObject CachedGo;
	[HideInInspector]
	public Transform CachedTrans;
	
	public float delayTime = 1f;
	void Awake()
	{
		// Cached in Awake so that Start and the public methods find CachedGo already set.
		CachedGo = gameObject;
		CachedTrans = transform;
	}
	void Start()
	{
		if (IsStartShow) {
			CachedGo.SetActive(false);
			Invoke("DelayShowEffect",delayTime);
		}
	}
	
	public void ShowEffect()
	{
		CachedGo.SetActive(false);
		Invoke("DelayShowEffect",delayTime);
	}
	
	public void StopEffect()
	{
		CachedGo.SetActive(false);
		CancelInvoke("DelayShowEffect");
	}
	
	void DelayShowEffect()
	{
		CachedGo.SetActive(true);
	}
}
