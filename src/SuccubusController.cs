/*
 * Enemy state machine that walks between the waypoints in points and, on arriving, casts at the
 * goat's position of that moment. The cast is either a Fireball or Meteors; each charges for 3 s,
 * spawns its projectile, then returns to Walk 2 s later through an Invoke of Move. Setknock, sent
 * by the goat's collision, forces KnockDown for 3 s before walking again. Walk_Enter advances the
 * waypoint, so each walk heads to a new point.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using MonsterLove.StateMachine;


public class SuccubusController : StateBehaviour {

	public enum succubusStates 
	{ 
		Idle, 
		KnockDown,
		Walk,
		Fireball,
		Meteors,
	}

	Animator anim;
	public float maxSpeed = 3;
	public float timeToTarget = 1;
	public Transform[] points;
	public Transform goat;
	int currentPoint;
	public float speed;
	public float distance;
	public Vector3 vel;
	public GameObject FireballPref;
	public ParticleSystem fireballCharge;
	public GameObject Meteors;
	public ParticleSystem meteorCharge;

	Vector3 fireTarget;

	void Awake()
	{
		anim = GetComponentInChildren<Animator>();
		Initialize<succubusStates>();
		ChangeState(succubusStates.Walk);
	}

	public void Setknock(){
		StartCoroutine(Knock());
	}

	IEnumerator Knock(){
		ChangeState(succubusStates.KnockDown);
		yield return new WaitForSeconds(3);
		ChangeState(succubusStates.Walk);
	}
	// Use this for initialization
	void Start () {
		
	}

	/// <summary>
	/// Wraps past the last waypoint; with three points and the first Walk entered from Awake, the
	/// index runs 1, 2, 0, 1.
	/// </summary>
	void incPoint()
	{
		currentPoint++;
		if(currentPoint >= points.Length)
			currentPoint = 0;
	}

	public void Idle_Enter()
	{
		anim.Play("idle");
	}

	public void KnockDown_Enter()
	{
		// A cast's pending Move would end the knockdown early.
		CancelInvoke("Move");
		anim.Play("knockDown");
	}

	public void Walk_Enter()
	{
		incPoint();
		anim.Play("walk");
	}

	public void Walk_Update(){
		vel = points[currentPoint].position - transform.position;
		distance = vel.magnitude;
		vel.Normalize();
		// Speed drops near the waypoint: 2 units away with timeToTarget 1 gives 2 per second
		// instead of maxSpeed 3.
		speed = distance / timeToTarget;
		speed = Mathf.Min(speed, maxSpeed);

		vel *= speed;
		transform.LookAt(transform.position + new Vector3(vel.x,0,vel.z));
		transform.position += vel * Time.deltaTime;
		// Integer Random.Range(0,10) yields 0 to 9, so 6 to 9 (40%) chooses Meteors and 0 to 5
		// (60%) a Fireball.
		if(distance <= 1)
		{
			int random = UnityEngine.Random.Range(0,10);
			if(random > 5)
			{
				ChangeState(succubusStates.Meteors);
				fireTarget = goat.position;
				SoundManager.instance.PlaySpell01();
			}
			else{
				transform.LookAt(goat.position);
				fireTarget = goat.position;
				ChangeState(succubusStates.Fireball);
				SoundManager.instance.PlaySpell02();
			}
		}
	}

	public IEnumerator Fireball_Enter(){
		
		anim.Play("A_fireball");
		fireballCharge.Play();
		yield return new WaitForSeconds(3);
		fireballCharge.Stop();
		GameObject fireball = Instantiate(FireballPref);
		fireball.transform.position = transform.position;
		fireball.GetComponent<Fireball>().SetTarget(fireTarget);
		Invoke("Move", 2);
	}	

	public IEnumerator Meteors_Enter(){
		anim.Play("A_Meteors");
		meteorCharge.Play();
		yield return new WaitForSeconds(3);
		meteorCharge.Stop();
		GameObject meteors = Instantiate(Meteors);
		// fireTarget was stored when the cast was chosen, so a goat that moves during the 3 s
		// charge can escape the impact.
		meteors.transform.position = fireTarget + new Vector3(0,20,0);
		Invoke("Move", 2);
	}

	void Move(){
		ChangeState(succubusStates.Walk);
	}

	void Update () {
		
	}
}
