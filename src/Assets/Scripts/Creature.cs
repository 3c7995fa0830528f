/*
 * Controls one creature: random idling, touch dragging, splatting, and removal once it strays too
 * far. InputManager calls Drag while a finger pans it, and Update ends the drag once no Drag call
 * has arrived for 0.1 seconds. The freeze flag blocks new idle coroutines during a drag, a splat
 * or a running idle.
 */
using UnityEngine;
using System.Collections;

public class Creature : MonoBehaviour {
	private Animator anim;
	private int splatShape;
	private GameObject splatInstance;
	public Col ResourceColor;
	public GameObject[] splatPrefab = new GameObject[5];
	public float chanceOfIdle = 1.0f/300;
	public float idleTime = 3;
	public float idleVariation = 2;
	private bool dragging;
	private float draggingLastCall;
	public bool idle;
	public bool colliderActive = true;
	public bool useful = true;
	// Useful: is true, it disappears when it's out of the painting. Otherwise it stays on the screen.
	private bool freeze;
	public bool invincible = false;
	public bool imOutside = false;
	private Vector3 p0OnEnter;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
	}
	// Update is called once per frame
	void Update () {
		// Drag refreshes draggingLastCall on every call, so a gap of more than 0.1 s ends the
		// drag.
		if (dragging & draggingLastCall+0.1f < Time.time){
			// The draggingLastCall CD is also effective in resetting the boolean dragging
			DragEnd();
		}
	}
	
	void FixedUpdate () {
		// Each physics step has chanceOfIdle odds (1/300 by default) of starting an idle; idle
		// forces one every unfrozen step.
		if (Random.value <= chanceOfIdle || idle){
			if (!freeze){
				StartCoroutine("Idle");
			}
		}
		// Non-useful creatures are destroyed once Math.eccedingBox gives a non-zero vector for
		// their position and the sprite is not visible.
		if (!useful){
			Vector3 id = Math.eccedingBox(GameManager.playArea, transform.position);
			if (id.magnitude > 0 && !this.GetComponent<SpriteRenderer>().isVisible){
				Object.Destroy(this.gameObject);
			}
		}
		// Any creature, useful or not, more than 15 units from the painting centre and off screen
		// is destroyed.
		float distance = (Math.V2to3(GameManager.playArea.center)-transform.position).magnitude;
		if (distance > 15 && !this.GetComponent<SpriteRenderer>().isVisible){
			Object.Destroy(this.gameObject);
		}

	}
	IEnumerator Idle () {
		// E.g. the defaults 3 ± 2 give an idle of 1 to 5 seconds.
		float timeInIdle = Random.Range(idleTime-idleVariation, idleTime+idleVariation);
		anim.SetBool("Idle", true);
		freeze = true;
		while (timeInIdle > 0){
			timeInIdle -= Time.deltaTime;
			yield return null;
		}
		anim.SetBool("Idle", false);
		freeze = false;
	}
	public void DragEnter () {
		dragging = true;
		anim.SetBool("Grabbed", true);
		freeze = true;
		colliderActive = false;
		p0OnEnter = transform.position;
	}
	public void Drag (Vector3 newP){
		if (!invincible){
			if (!dragging){
				DragEnter();
			}
			// Colour K creatures resist: they move a fifth of the way from where the drag began
			// toward the finger, e.g. a 5-unit drag moves them 1 unit.
			if (ResourceColor != Col.K)
			{
				this.GetComponent<Steering>().setP(newP);
			}
			else
			{
				Vector3 deltaP = newP-p0OnEnter;
				deltaP *= 0.2f;
				this.GetComponent<Steering>().setP(p0OnEnter + deltaP);
			}
			
			
			draggingLastCall = Time.time;
		}
	}
	public void DragEnd () {
		dragging = false;
		anim.SetBool("Grabbed", false);
		freeze = false;
		colliderActive = true;
	}
	public void Splat () {
		// Invincible creatures ignore taps; otherwise each call adds one kill to the static
		// counter in ScoreManager.
		if (!invincible){
			anim.SetTrigger("Splat");
			freeze = true;
			// Add One Kill
			ScoreManager.tk += 1;
		}
	}
	public void SplatInstantiate(){
		// The int overload excludes 5, so one of the five prefab slots is picked.
		splatShape = Random.Range(0, 5);
		splatInstance = Object.Instantiate(splatPrefab[splatShape], transform.position, Quaternion.identity) as GameObject;
		splatInstance.GetComponent<Splat>().SetSprite(ResourceColor, !GameManager.gameover);
	}
	public void SplatKill () {
		Object.Destroy(this.gameObject, 0.01f);
	}

	public void setCollider(bool b){
		colliderActive = b;
	}
	public void setInvincible(bool b){
		invincible = b;
	}
}
