/*
 * Drop plays the drop animation, enables and grows a child sphere trigger, and shakes the camera.
 * After 3.2 s it enables the nav mesh obstacle and activates the succubus. These run side by side,
 * all started from Drop, which relies on Start having cached the components first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pentagram : MonoBehaviour {
	NavMeshObstacle obstacle;
	SphereCollider collider;
	public GameObject succubus;
	Animator animator;
	public Transform cameraTransform;


	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
		obstacle = GetComponentInChildren<NavMeshObstacle>();
		collider = GetComponentInChildren<SphereCollider>();
	}

	public void Drop()
	{
		animator.Play("drop");
		collider.enabled = true;
		StartCoroutine(GrowKillingSphere());
		StartCoroutine(Shake());
		// Invoke finds UpdateNavMesh by its name string, so renaming the method stops this call
		// from reaching it.
		Invoke("UpdateNavMesh", 3.2f);
	}

	IEnumerator Shake()
	{
		yield return new WaitForSeconds(1);
        float duration = 1.5f;
        float magnitude = .15f;
        Vector3 originalPosition = cameraTransform.localPosition;
        while (duration > 0.0f)
        {
            duration -= Time.deltaTime;
            // Each frame's offset is taken from the position before the shake.
            cameraTransform.localPosition = originalPosition + Random.insideUnitSphere * magnitude;
            yield return null;
        }
        cameraTransform.localPosition = originalPosition;
	}

	IEnumerator GrowKillingSphere()
	{
		// Adds 0.1 every 0.05 s, about 2 units per second, until the radius passes 2.5.
		while(collider.radius <= 2.5f )
		{
			collider.radius += .1f;
			yield return new WaitForSeconds(.05f);
		}
		yield return null;
	}

	void UpdateNavMesh()
	{
		if(obstacle != null)
		{
			obstacle.enabled = true;
			succubus.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
