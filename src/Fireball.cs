/*
 * Flies at a constant maxSpeed toward the point given by SetTarget. It destroys itself within 0.1
 * units of that point, or on touching a Goat-tagged trigger, which loses 100 HP.
 */
using UnityEngine;

public class Fireball : MonoBehaviour {

	private Vector3 target;

	public float maxSpeed = 3;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 vel = target - transform.position;
		float distance = vel.magnitude;
		vel.Normalize();
		transform.position += vel * maxSpeed * Time.deltaTime;

		if(distance <= .1f)
		{
			Destroy(gameObject);
		}
		
	}

	public void SetTarget(Vector3 target)
	{
		this.target = target;
	}

	private void OnTriggerEnter(Collider other) {
		if(other.tag.CompareTo("Goat") == 0)
		{
			other.GetComponent<GoatController>().HP -= 100;
			Destroy(gameObject);
		}
	}
}
