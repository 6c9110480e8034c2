/*
 * Makes a child TextMesh blink by swapping between SplashColor and baseColor every 0.1 s for
 * timeLife seconds. It can also move the text up 0.1 units each step, and at the end it hides the
 * text or destroys the object. Start hides the text, StartFlashing runs the coroutine, and Stop or
 * disabling the object ends it.
 */
using UnityEngine;
using System.Collections;

public class TextFlashing : MonoBehaviour 
{
	private TextMesh text;
	public Color SplashColor;
	public Color baseColor;
	[HideInInspector]
	public bool IsMoving = false;
	private bool autoDestroy = false;
	private float timeLife = 3;
	private IEnumerator flashing;

	// Use this for initialization
	void Start () 
	{		
		text = GetComponentInChildren<TextMesh>();	;
		this.Enable = false;
	}
	
	void OnDisable()
	{
		Stop ();
	}
	
	private IEnumerator startFlashing()
	{
		bool isbaseColor = true;
		float startTime = Time.time;
		// With timeLife 3 the loop runs about 30 steps, so the colour changes about 30 times and a
		// moving text rises about 3 units.
		while (Time.time - startTime < timeLife) 
		{
			Enable = true;
			if(IsMoving){
				transform.position = new Vector3(transform.position.x, transform.position.y + 0.1f, transform.position.z);
			}
			if(isbaseColor)
			{
				text.color = SplashColor;
				isbaseColor = false;
			}
			else
			{
				text.color = baseColor;
				isbaseColor = true;
			}
			yield return new WaitForSeconds(0.1f);
		}
		if(autoDestroy)
			Destroy(this.gameObject, 0.1f);
		else
			Enable = false;
	}
	
	public void StartFlashing(bool ismoving = false, float timeLife = 3, bool autoDestroy = false)
	{
		IsMoving = ismoving;
		this.timeLife = timeLife;
		this.autoDestroy = autoDestroy;
		StartCoroutine(flashing = startFlashing());
	}
	
	public void Stop()
	{
		if (flashing != null)
			StopCoroutine(flashing);
	}
	
	public string Text
	{
		set{
			// Looked up here as well, so Text works even before Start has run.
			if(text == null)
				text = GetComponentInChildren<TextMesh>();
			text.text = value;
		}		
	}
	
	bool Enable
	{
		set{
			if(text == null)
				text = GetComponentInChildren<TextMesh>();
			text.gameObject.SetActive(value);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
