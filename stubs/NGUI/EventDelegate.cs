// Stand-in for NGUI's EventDelegate: a callback, or a MonoBehaviour's method called by name (how prefabs wire buttons).
using System;
using System.Collections.Generic;
using System.Linq;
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
    // Removed from its list once it has run.
    public bool oneShot;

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
        MethodInfo m = EngineHost.Engine.FindMethod(mTarget.GetType(), mMethodName, int.MaxValue);
        if (m == null)
        {
            Debug.LogError("EventDelegate: no method " + mMethodName + " on " + mTarget.GetType().Name);
            return;
        }
        // Each argument, as the Inspector sets it here: the widget's GameObject, the widget, its object's component of that
        // type, or for a string the text of its object's label.
        object[] args = m.GetParameters().Select(p => Argument(p.ParameterType)).ToArray();
        m.Invoke(mTarget, BindingFlags.DoNotWrapExceptions, null, args.Length == 0 ? null : args, null);
    }

    static object Argument(Type type)
    {
        if (mSender == null) return null;
        if (type == typeof(GameObject)) return mSender.gameObject;
        if (type.IsInstanceOfType(mSender)) return mSender;
        if (typeof(Component).IsAssignableFrom(type)) return mSender.GetComponent(type);
        UILabel label = mSender.GetComponent<UILabel>();
        return type == typeof(string) && label != null ? label.text : null;
    }

    public static EventDelegate Add(List<EventDelegate> list, EventDelegate ev)
    {
        list.Add(ev);
        return ev;
    }

    public static EventDelegate Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
    {
        ev.oneShot = oneShot;
        return Add(list, ev);
    }

    // Runs a copy of the list: a handler may change it.
    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray())
        {
            d.Execute();
            if (d.oneShot) list.Remove(d);
        }
    }

    internal static void Execute(List<EventDelegate> list, Component sender)
    {
        Component prev = mSender;
        mSender = sender;
        try { Execute(list); }
        finally { mSender = prev; }
    }
}
