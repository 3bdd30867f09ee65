// Stand-in for the Unity engine: Animator and StateMachineBehaviour.
using System;
using System.Collections.Generic;

namespace UnityEngine;

// No clips play here: the parameters are kept and readable back.
public class Animator : Behaviour
{
    [NonSerialized] readonly Dictionary<string, object> parameters = new();

    // Nothing consumes a trigger here, so it stays set (GetBool reads true).
    public void SetTrigger(string name) => parameters[name] = true;
    public void SetBool(string name, bool value) => parameters[name] = value;
    public void SetInteger(string name, int value) => parameters[name] = value;
    public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
    public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
}

// A script on an animator state; no state machine runs here.
public abstract class StateMachineBehaviour : Object { }
