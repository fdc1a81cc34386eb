/*
 * Moves this object toward Target each frame at a speed equal to the remaining distance over
 * timeToTarget, capped at maxSpeed, so it slows as it closes in.
 */
using UnityEngine;

public class CamFolower : MonoBehaviour {

	public Transform Target;

	public float maxSpeed;
	public float speed;
	public float distance;
	public Vector3 vel;
	public float timeToTarget = 1f;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		vel = Target.position - transform.position;
		distance = vel.magnitude;
		vel.Normalize();
		speed = distance / timeToTarget;
		speed = Mathf.Min(speed, maxSpeed);

		vel *= speed;
		transform.position += vel * Time.deltaTime;

		
	}
}
