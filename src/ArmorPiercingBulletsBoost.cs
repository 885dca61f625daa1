/*
 * Gives the player armor-piercing bullets while a timed boost runs, leaving the timing and sounds
 * to the base class.
 */
using UnityEngine;

public class ArmorPiercingBulletsBoost : Boost 
{
	public ArmorPiercingBulletsBoost()
	{
	}
	
	override public void StartBoost()
	{
		base.StartBoost();
		
		Game.Instance.GetPlayer().EnableArmorPiercingBullets(true);
	}
	
	override public Boost.Status UpdateBoost(float dt)
	{
		return base.UpdateBoost(dt);
	}
	
	override public void StopBoost()
	{
		base.StopBoost();
		
		Game.Instance.GetPlayer().EnableArmorPiercingBullets(false);
	}
}
