/*
 * Player-controlled goat on a MonsterLove state machine. Idle and Move follow the input axes, and
 * Space starts Charge once the cooldown is over. Releasing Space launches a timed dash in Attack,
 * during which the attack flag lets collisions stun and push villagers. Update runs alongside
 * every state, counting the cooldown down on attackBar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MonsterLove.StateMachine;
using System;
using UnityEngine.UI;

public class GoatController : StateBehaviour {
	public enum MyState 
	{ 
		Idle, 
		Move, 
		Charge,
		Attack,
		Dead
	}

	public Image attackBar;
	public Image lifeBar;
	public float attackColdown;
	private float hp = 100;
	public float maxAttackColdown = 5;
	public float speed = 3;
	public float attackForce;
	public float maxAttackForce = 20;
	public Vector2 vel; 
	public Vector2 dir; 
	private bool attack;
	Rigidbody rb;
	Animator anim;

	void Awake() 
	{
		anim = GetComponentInChildren<Animator>();
		rb = GetComponent<Rigidbody>();
		Initialize<MyState>();
		ChangeState(MyState.Idle);
	}

	public float HP{
		get{
			return hp;
		}
		set{
			hp = value;
			// Assumes a maximum of 100, so hp 70 gives a fill of 0.7; every assignment, including
			// healing, also plays the pain sound.
			lifeBar.fillAmount = hp / 100;
			SoundManager.instance.PlayPain();
		}
	}

	// Use this for initialization
	void Start () {
		dir = new Vector2(0,1);
	}
	
	public void Idle_Update () {
		if(Mathf.Abs(Input.GetAxis("Horizontal")) > .05f || Mathf.Abs(Input.GetAxis("Vertical")) > .05f){
			ChangeState(MyState.Move);
		}
	}

	void Update(){
		// Because this ticks in Update rather than in a state, the cooldown runs in every state,
		// and Space can start a Charge only once it reaches zero or below.
		if(attackColdown > 0){
			attackBar.fillAmount = attackColdown / maxAttackColdown;
			attackColdown -= Time.deltaTime;
		}
		else{
			attackBar.color = Color.blue;
			if(Input.GetKeyDown(KeyCode.Space))
			{
				ChangeState(MyState.Charge);
			}
		}
	}

	public void Idle_Enter(){
		anim.Play("idle");
	}

	public void Move_Enter()
	{
		anim.Play("walk");
	}

	public void Move_Update(){

		float x = Input.GetAxis("Horizontal");
		float y = Input.GetAxis("Vertical");
		vel = new Vector2(x,y);
		// dir keeps the last non-negligible input, so an attack heads where the goat last moved
		// even after the stick is released.
		if(vel.magnitude > .05f){
			dir =  new Vector2(x,y);	
		}
		vel.Normalize();
		dir.Normalize();
		transform.LookAt(rb.position + new Vector3(vel.x,0,vel.y));

		rb.MovePosition(rb.position + new Vector3(vel.x,0,vel.y) * Time.deltaTime * speed);

		if(vel.magnitude < .05f)
		{
			ChangeState(MyState.Idle);
		}

	}

	void Charge_Enter()
	{
		attackForce = 0;
		anim.Play("charge");
	}

	void OnCollisionEnter(Collision other) {
		if(attack && other.collider.tag.CompareTo("Villager") == 0){
			other.collider.GetComponent<VillagerController>().SendMessage("SetStun");
			other.collider.GetComponent<VillagerController>().Push((other.transform.position - transform.position) *3);
		}
		if(other.collider.tag.CompareTo("Suc") == 0){
			other.collider.GetComponent<SuccubusController>().SendMessage("Setknock");
		}
		SoundManager.instance.PlayHeatButtHIT();
	}

	void Charge_Update()
	{

		if(Input.GetKey(KeyCode.Space )){
			// Force grows by 40 per second up to maxAttackForce, so the default 20 is reached
			// after 0.5 s of holding.
			attackForce = Mathf.Min(attackForce + Time.deltaTime * 40, maxAttackForce);
		}

		attackBar.fillAmount = attackForce / maxAttackForce ;
		
		if(Input.GetKeyUp(KeyCode.Space)){
			// A tap that leaves force at or below 1 (about 0.025 s of holding) returns to Idle
			// without attacking or starting the cooldown.
			if(attackForce > 1)
				ChangeState(MyState.Attack);
			else
				ChangeState(MyState.Idle);
		}
	}

	IEnumerator Attack_Enter()
	{	
		SoundManager.instance.PlayHeadButt();
		attack = true;
		anim.Play("attackLoop");
		attackColdown = maxAttackColdown;
		attackBar.color = Color.red;
		// The direction is copied at the start, so input during the 0.45 s dash cannot steer it;
		// the dash covers about attackForce × 0.45, which is 9 units at full charge.
		Vector2 attackDir = dir;
		float time = .45f;
		while(time > 0){
			vel = Vector2.zero;
			time -= Time.deltaTime;
			rb.MovePosition(rb.position + new Vector3(attackDir.x,0,attackDir.y) * Time.deltaTime * attackForce);
			yield return null;
		}
		attack = false;
		ChangeState(MyState.Idle);
	}

}
