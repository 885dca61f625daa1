/*
 * Blinks a UI Text forever by switching its alpha between 0 and 1, keeping the colour it had at
 * Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BlinkingText : MonoBehaviour 
{
	public float blinkSpeed = 0.5f;
	
	private Text text;
	private Color textColor;
	
	void Start() 
	{
		text = gameObject.GetComponent <Text>();
		textColor = text.color;
		
		StartCoroutine(BlinkText());
	}
	
	public IEnumerator BlinkText()
	{
		while (true) 
		{
			text.color = new Color(textColor.r, textColor.g, textColor.b, 0);
			// Each half of the cycle lasts blinkSpeed seconds, so 0.5 gives one full blink per
			// second.
			yield return new WaitForSeconds(blinkSpeed);
			text.color = new Color(textColor.r, textColor.g, textColor.b, 1);
			yield return new WaitForSeconds(blinkSpeed);
		}
	}
}
