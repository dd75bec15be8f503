// Stand-in for NGUI's EventDelegate: a callback, or a MonoBehaviour's method called by name (how prefabs wire buttons).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// Serializable as in NGUI, so a prefab's wiring is copied (and retargeted) by Instantiate.
[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    Callback mCallback;
    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;
    // The widget whose list runs: a method called by name that takes one argument gets it (or its GameObject).
    static Component mSender;

    EventDelegate() { }

    public EventDelegate(Callback call) { mCallback = call; }

    public EventDelegate(MonoBehaviour target, string methodName) { mTarget = target; mMethodName = methodName; }

    public void Execute()
    {
        if (mCallback != null)
        {
            // As in NGUI, a method of a destroyed MonoBehaviour is not called.
            MonoBehaviour owner = mCallback.Target as MonoBehaviour;
            if (!ReferenceEquals(owner, null) && owner == null) return;
            mCallback();
            return;
        }
        if (mTarget == null) return;
        MethodInfo m = EngineHost.Engine.FindMethod(mTarget.GetType(), mMethodName);
        if (m == null)
        {
            Debug.LogError("EventDelegate: no method " + mMethodName + " on " + mTarget.GetType().Name);
            return;
        }
        object[] args = null;
        if (m.GetParameters().Length == 1)
        {
            Type p = m.GetParameters()[0].ParameterType;
            args = new object[] { p == typeof(GameObject) && mSender != null ? mSender.gameObject : p.IsInstanceOfType(mSender) ? mSender : null };
        }
        m.Invoke(mTarget, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    public static EventDelegate Add(List<EventDelegate> list, EventDelegate ev)
    {
        list.Add(ev);
        return ev;
    }

    // Runs a copy of the list: a handler may change it.
    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray()) d.Execute();
    }

    internal static void Execute(List<EventDelegate> list, Component sender)
    {
        Component prev = mSender;
        mSender = sender;
        try { Execute(list); }
        finally { mSender = prev; }
    }
}
