/*
 * Flashes a damage image after a missile hit. RunDamaged, or setting bDamaged in the Inspector,
 * starts DoItDamaged. That coroutine pulses the image's alpha up and down once per second for the
 * given seconds, then hides it. A hit during a running effect adds to its time instead of starting
 * another.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Runtime.CompilerServices;

public class MissileDamagedControl : MonoBehaviour
{
	[SerializeField]
	private bool bDamaged = false;

	[SerializeField]
	private Image damagedImg;

	[SerializeField]
	private int seconds;

	private bool isCreatedDamaged;

	// Use this for initialization
	private void Start ()
	{
		if (null == damagedImg)
			return ;

		damagedImg.gameObject.SetActive(false);
	}


	public void RunDamaged (int seconds)
	{
		if (isCreatedDamaged)
		{
			// The running loop reads seconds every frame, so adding here lengthens the current
			// flash.
			this.seconds += seconds;
		}
		else
		{
			isCreatedDamaged = true;
			this.seconds = seconds;
			StartCoroutine(DoItDamaged());
		}
	}
	
	// Update is called once per frame
	private void Update ()
	{
		if (bDamaged && !isCreatedDamaged)
		{
			isCreatedDamaged = true;
			bDamaged = false;
			Debug.Log(string.Format("Damaged Effect started. Seconds : {0}", seconds));
			StartCoroutine(DoItDamaged());
		}
	}
	private IEnumerator DoItDamaged ()
	{
		Color color = new Color();;
		color.r = damagedImg.color.r;
		color.g = damagedImg.color.g;
		color.b = damagedImg.color.b;
		color.a = 0;
		damagedImg.color = color;

		damagedImg.gameObject.SetActive(true);

		float current = 0;
		while (current < seconds)
		{
			current += Time.deltaTime;

			// The fraction of the current second, folded into a triangle wave: 0.25 gives alpha
			// 0.5, 0.5 gives 1, and 0.75 gives 0.5.
			float milliseconds = current - (int)current;
			if (0.5f < milliseconds)
			{
				milliseconds = 1.0f - milliseconds;
			}

			float a = milliseconds * 2;
			color.a = a;
			damagedImg.color = color;
			yield return null;
		}

		color.a = 0;
		
		damagedImg.color = color;
		damagedImg.gameObject.SetActive(false);

		// Clearing the flags lets the next hit start a new effect.
		isCreatedDamaged = false;
		bDamaged = false;
		seconds = 0;
		Debug.Log(string.Format("Damaged Effect finished. Seconds : {0}", seconds));
	}
}
