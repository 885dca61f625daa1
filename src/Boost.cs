/*
 * Base for timed boosts: starting and stopping play optional sounds, and UpdateBoost reports Done
 * once elapsed time reaches duration.
 */
using UnityEngine;

public abstract class Boost : MonoBehaviour 
{
	public enum Status
	{
		Done,
		Running
	}
	
	public float duration;
	public AudioClip boostStartSound;
	public AudioClip boostStopSound;

	protected float timer;

	public virtual void StartBoost()
	{
		if(boostStartSound != null)
			AudioManager.Instance.PlaySFX(boostStartSound);
	}
	
	public virtual Status UpdateBoost(float dt)
	{
		// Only ResetDuration zeroes timer; with duration 3 and dt 1, the third update returns
		// Done.
		timer += dt;

		if(timer < duration)
			return Status.Running;
		else 
			return Status.Done;
	}
	
	public virtual void StopBoost()
	{
		if(boostStopSound != null)
			AudioManager.Instance.PlaySFX(boostStopSound);
	}
	
	public void ResetDuration()
	{
		timer = 0;
	}
}
