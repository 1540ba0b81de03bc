// Stand-in for NGUI's EventDelegate: a callback, or a method named on a target script (as a view wires it).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;
	public bool oneShot;
	Callback callback;

	public EventDelegate() { }
	public EventDelegate(Callback call) { callback = call; }
	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}


	public void Execute()
	{
		if (callback != null) { callback(); return; }
		if (target == null || string.IsNullOrEmpty(methodName)) return;
		MethodInfo m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
		if (m != null) ((Callback)Delegate.CreateDelegate(typeof(Callback), target, m))();
		else Debug.LogError("EventDelegate: no method " + methodName + " on " + target.GetType().Name);
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray())
		{
			d.Execute();
			if (d.oneShot) list.Remove(d);
		}
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback call) => Add(list, call, false);

	/// <summary>A one-shot callback is removed from the list once it has run.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback call, bool oneShot)
	{
		EventDelegate d = new EventDelegate(call) { oneShot = oneShot };
		Add(list, d);
		return d;
	}

	/// <summary>
	/// This stub adds a delegate that is already in the list again, unlike NGUI, which skips it.
	/// </summary>
	public static void Add(List<EventDelegate> list, EventDelegate ev)
	{
		if (list != null && ev != null) list.Add(ev);
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback call)
	{
		// A null list throws here, unlike NGUI, which then just returns null.
		list.Clear();
		return Add(list, call);
	}
}
