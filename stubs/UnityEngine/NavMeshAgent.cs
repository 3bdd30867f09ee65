// Stand-in for the Unity engine: NavMeshAgent.
using System;

namespace UnityEngine;

// No navigation mesh here: the agent walks straight to its destination, facing it.
public class NavMeshAgent : Behaviour
{
    public float speed = 3.5f;
    public float stoppingDistance;
    [NonSerialized] Vector3 destination;
    [NonSerialized] bool hasPath, stopped;

    // A straight path is ready at once.
    public bool pathPending => false;

    public float remainingDistance => hasPath ? Vector3.Distance(transform.position, destination) : 0f;

    public bool SetDestination(Vector3 target)
    {
        (destination, hasPath) = (target, true);
        return true;
    }

    public void Stop() => stopped = true;
    public void Resume() => stopped = false;

    internal override void EngineUpdate()
    {
        if (!hasPath || stopped || remainingDistance <= stoppingDistance) return;
        Vector3 position = transform.position;
        transform.LookAt(new Vector3(destination.x, position.y, destination.z));
        transform.position = Vector3.MoveTowards(position, destination, speed * Time.deltaTime);
    }
}
