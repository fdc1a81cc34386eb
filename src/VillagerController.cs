/*
 * Drives a villager enemy with a MonsterLove StateBehaviour. Start looks up its NavMeshAgent and
 * Animator, registers MyState and enters Chase. Chase_Update steers the agent toward goal and
 * switches to Attack within 3 units. Attack_Enter strikes once, taking 10 HP from a Goat-tagged
 * goal, and Attack_Update returns to Chase after attackTime. Other objects can push, stun or lock
 * the villager, and touching a PentagramTrigger kills it.
 */
using System.Collections;
using System.Collections.Generic;
using MonsterLove.StateMachine;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class VillagerController : StateBehaviour
{
    private NavMeshAgent agent;
    public enum MyState
    {
        Idle,
        Chase,
        Attack,
        Dead,
        Lock,
        stun
    }

    public Transform goal;

    private Animator animator;
    private float currentAttackTime;
    /// <summary>
    /// Seconds the villager stays in Attack before Attack_Update sends it back to Chase.
    /// </summary>
    private float attackTime = 2.0f;
    // Start is called before the first frame update

    private void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        animator = GetComponentInChildren<Animator>();
        animator.Play("run");
        Initialize<MyState>();
        ChangeState(MyState.Chase);
    }

    public void Push(Vector3 dir)
    {
        StartCoroutine(dash(dir));
    }

    /// <summary>
    /// Moves the transform directly along dir for one second, so dir acts as a per-second velocity:
    /// a dir of (4,0,0) shifts it about 4 units.
    /// </summary>
    private IEnumerator dash(Vector3 dir)
    {
        float duration = 1f;
        while (duration > 0)
        {
            duration -= Time.deltaTime;
            transform.position += (dir * Time.deltaTime);
            yield return null;
        }

        yield break;
    }
    
    private void Chase_Enter()
    {
        animator.Play("run");
    }

    public void SetStun()
    {
        StartCoroutine(Stun());
    }

    /// <summary>
    /// With the agent disabled, Chase_Update does nothing; after 3 seconds the agent is re-enabled
    /// and chasing resumes.
    /// </summary>
    private IEnumerator Stun()
    {
        agent.enabled = false;
        ChangeState(MyState.stun);
        yield return new WaitForSeconds(3f);
        agent.enabled = true;
        ChangeState(MyState.Chase);
    }

    private void stun_Enter()
    {
        animator.Play("pain");
    }

    private void Dead_Enter()
    {
        // Chase_Update's null check covers the destroyed agent.
        Destroy(agent);
        
    }

    private void Chase_Update()
    {
        if (agent != null && agent.enabled)
        {
            // A goal 2.5 units away triggers Attack, while 3 or more keeps chasing; the
            // destination is still set this frame either way.
            if ((goal.position - transform.position).magnitude < 3)
                ChangeState(MyState.Attack);
            agent.destination = goal.position;
        }
    }

    private void Attack_Enter()
    {
        currentAttackTime = 0;
        animator.Play("attack");
        // Damage lands once per Attack entry, and only on Goat-tagged goals.
        if (goal.tag.CompareTo("Goat") == 0)
        {
            goal.gameObject.GetComponent<GoatController>().HP -= 10;
        }
        
    }

    private void Attack_Update()
    {
        // Counts from the zero set in Attack_Enter.
        currentAttackTime += Time.deltaTime;
        if (currentAttackTime > attackTime)
        {
            ChangeState(MyState.Chase);
        }
    }

    private void Lock_Enter()
    {
        animator.Play("lock");
        Destroy(agent);
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Both solid collisions and trigger overlaps with a PentagramTrigger kill the villager.
        if (collision.gameObject.tag.CompareTo("PentagramTrigger") == 0)
        {
            ChangeState(MyState.Dead);
            animator.Stop();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag.CompareTo("PentagramTrigger") == 0)
        {
            ChangeState(MyState.Dead);
            animator.Stop();
        }
    }

    public void LockMe()
    {
        ChangeState(MyState.Lock);
    }
}
