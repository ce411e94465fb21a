/*
 * Rocks a cradle from horizontal drags and puts the tagged babies to sleep or wakes them. Pressing
 * starts each baby that is not yet drowsy or asleep on one of two falling-asleep states,
 * alternating through a static toggle. Dragging plays the cradle animation at a speed scaled by
 * the drag. Releasing freezes the animation and sets despertar on each baby. changeStatusBebes is
 * public so other code can also wake babies, with conLuz also waking fully asleep ones.
 */
using UnityEngine;

public class ManagerMecer : MonoBehaviour
{
	public GameObject cuna;
	public GameObject tutorial;
	public float velocidad;
	
	/// <summary>
	/// Static, so the alternation is shared by all instances. Each Awake resets it to 1.
	/// </summary>
	private static int randomValue;
	
	private Vector2 delta;
	private Vector2 lastPos;
	
	private Animation animationMecer;
	private UIRootScene4 uiManager;
	private GameObject[] bebes;
	
	void Awake ()
	{
		animationMecer = cuna.GetComponent<Animation>();
		uiManager = GameObject.Find("UI Root").GetComponent<UIRootScene4>();
		bebes = GameObject.FindGameObjectsWithTag("nino_negro");
		randomValue = 1;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void OnPress (bool press)
	{
		if (press)
		{
			changeStatusBebes(false, false);
		}
		else
		{
			// A speed of 0 pauses the cradle at its current pose rather than rewinding it.
			animationMecer["mecer_cuna"].speed = 0;
			despertarBebes();
		}
	}
	
	void OnDrag()
	{
		lastPos = delta;
		// delta is the pointer movement of this event, and lastPos keeps the previous event's
		// value.
		delta = UICamera.currentTouch.delta;
		
		if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
		{
			if (Mathf.Abs(lastPos.x) >= Mathf.Abs(delta.x) + 10 || Mathf.Abs(lastPos.x) <= Mathf.Abs(delta.x) + 10)
			{
				// The tutorial object is removed on the first drag that moves more horizontally
				// than vertically.
				Destroy(tutorial);
				animationMecer.Play("mecer_cuna");
				// Speed grows linearly with horizontal movement and Lerp clamps it at 1. For
				// example, with velocidad 20, a delta.x of 5 gives speed 0.25 and a delta.x of 30
				// gives 1.
				animationMecer["mecer_cuna"].speed = Mathf.Lerp(0,1,Mathf.Abs(delta.x) / velocidad);
			}
		}
	}
	
	public void changeStatusBebes(bool despertar, bool conLuz)
	{
		foreach (GameObject bebe in bebes)
		{
			Animator bebeAnimator = bebe.GetComponent<Animator>();
			if (despertar)
			{
				// Babies still falling asleep always wake, while those fully in durmiendo wake
				// only when conLuz is true.
				if (bebeAnimator.GetCurrentAnimatorStateInfo(0).IsName("adormeciendo_1") || 
				    bebeAnimator.GetCurrentAnimatorStateInfo(0).IsName("adormeciendo_2") ||
				    (bebeAnimator.GetCurrentAnimatorStateInfo(0).IsName("durmiendo") && conLuz))
				{
					string animationBebeDespertar = "despertarse_1";
					// The integer Random.Range excludes its upper bound, so this is a 50/50 pick
					// between the two wake states.
					if (Random.Range(0, 2) == 0)
					{
						animationBebeDespertar = "despertarse_2";
					}
					
					bebeAnimator.Play(animationBebeDespertar);
				}
			}
			else
			{
				if (!bebeAnimator.GetCurrentAnimatorStateInfo(0).IsName("adormeciendo_1") && 
				    !bebeAnimator.GetCurrentAnimatorStateInfo(0).IsName("adormeciendo_2") &&
				    !bebeAnimator.GetCurrentAnimatorStateInfo(0).IsName("durmiendo"))
				{
					// Gives 2, 3 or 4, since the integer upper bound is exclusive.
					int cuanto = Random.Range(2,5);
					Debug.Log("***CUANTO: " + bebe.name + " " + cuanto + " RandomValue: " + randomValue);
					bebeAnimator.SetInteger("loopDormir",cuanto);
					bebeAnimator.SetBool("despertar",false);
					
					// Toggled before use. Starting from 1, the first baby plays adormeciendo_2,
					// the next adormeciendo_1, and so on.
					changeRandom();
					bebeAnimator.Play("adormeciendo_" + randomValue);
				}
			}
		}
	}
	
	private void despertarBebes()
	{
		foreach (GameObject bebe in bebes)
		{
			Animator bebeAnimator = bebe.GetComponent<Animator>();
			bebeAnimator.SetBool("despertar",true);
		}
	}
	
	private void changeRandom()
	{
		if (randomValue == 1)
			randomValue = 2;
		else
			randomValue = 1;
	}
}
