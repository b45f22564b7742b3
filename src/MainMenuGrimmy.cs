/*
 * A singleton that hovers, sways toward target's X position and periodically lunges. After
 * nextReadyTime seconds it is readyToStrike and moves forward; after a further nextStrikeTime it
 * strikes, rerolls both timers and makes MainMenuPlayer look.
 */
using UnityEngine;

public class MainMenuGrimmy : MonoBehaviorSingleton<MainMenuGrimmy>
{
	[HideInInspector]
	public GameObject target;
	
	private Animator anim;
	
	private Vector3 originalOffset;
	
	private float offset;
	private float offsetVel;
	
	private float frontDistance;
	private float frontVel;
	
	[HideInInspector]
	public bool readyToStrike;
	
	[HideInInspector]
	public bool strike;
	
	private float nextReadyTime;
	private float nextStrikeTime;
	
	private float timeCounter;
	
	public void Start()
	{
		originalOffset = this.transform.position;
		
		anim = this.gameObject.GetComponent<Animator>();
	}
	
	public void Update()
	{
		if (target && anim)
		{
			this.timeCounter += Time.deltaTime;
			
			if (this.timeCounter > this.nextReadyTime)
			{
				this.readyToStrike = true;
				this.strike = false;
				
				if (this.timeCounter > this.nextReadyTime + this.nextStrikeTime)
				{
					this.timeCounter = 0;
					
					// The wait before readying is 10 to 20 s, and readiness lasts 1 to 5 s; both
					// timers start at 0, so the first strike fires on the first update.
					this.nextReadyTime = Random.value * 10 + 10;
					this.nextStrikeTime = Random.value * 4 + 1;
					
					this.strike = true;
					this.readyToStrike = false;
					
					MonoBehaviorSingleton<MainMenuPlayer>.Instance.ForceLook();
				}
			}

			frontDistance = MathUtils.SmoothDamp(frontDistance, readyToStrike ? -6 : 6, ref frontVel, 0.3f);
			offset = MathUtils.SmoothDamp(offset, (target.transform.position.x - (originalOffset.x + this.offset))*2, ref offsetVel, 0.5f);

			float hoverMagnitude = Mathf.Sin(Time.time*5)*.5f;
			
			transform.position = originalOffset + Vector3.right*(offset+hoverMagnitude) +
				Vector3.forward*frontDistance + Vector3.up*(Mathf.Pow(frontDistance/6,2)*2-2);
			
			anim.SetBool("strike",this.strike);
			anim.SetBool("ready",this.readyToStrike);
		}
	}
}
