/*
 * NavMesh wanderer. The agent walks to a random waypoint, and when it arrives Update stops it and
 * turns the "isAndando" animation off. A coroutine then waits 2 to 10 s, picks a different
 * waypoint and resumes walking. The isAndando flag gates the arrival check, so only one wait
 * coroutine starts per stop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OperarioIA : MonoBehaviour
{
    public Transform[] posNavPoints;

    NavMeshAgent agent;
    Animator anim;
    /// <summary>
    /// currentNodo starts at 0, so the first pick is never waypoint 0 when there are at least two.
    /// </summary>
    int currentNodo;
    bool isAndando;

    // Use this for initialization
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
        SetNextNodo();
        anim.SetBool("isAndando", true);
        agent.SetDestination(posNavPoints[currentNodo].position);
        isAndando = true;
    }

    bool IsLlegadoNPC()
    {
        // While a path is still being computed, remainingDistance is not yet meaningful, so
        // arrival is tested only once pathPending is false.
        if (!agent.pathPending)
        {
            if (agent.remainingDistance <= agent.stoppingDistance)
            {
                return true;
            }
        }

        return false;
    }

    void SetNextNodo()
    {
        // A repeat of the current waypoint is bumped to the next index with wraparound. With three
        // waypoints, current 2 drawing 2 gives 0. With a single waypoint, the index stays 0.
        int nextNodo = Random.Range(0, posNavPoints.Length);
        if (nextNodo == currentNodo)
        {
            currentNodo++;
            if (currentNodo >= posNavPoints.Length)
            {
                currentNodo = 0;
            }
        }
        else
        {
            currentNodo = nextNodo;
        }
    }

    IEnumerator NextNodo()
    {
        yield return new WaitForSeconds(Random.Range(2.0f, 10.0f));
        SetNextNodo();
        // Resume undoes the Stop made on arrival, so the agent follows the new destination.
        agent.Resume();

        anim.SetBool("isAndando", true);
        agent.SetDestination(posNavPoints[currentNodo].position);
        isAndando = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (isAndando)
        {
            if (IsLlegadoNPC())
            {
                anim.SetBool("isAndando", false);
                agent.Stop();
                isAndando = false;
                StartCoroutine(NextNodo());
            }
        }
    }
}
