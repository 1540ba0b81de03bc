/*
 * Callback types taking nothing, one object, or a float delta.
 */
using UnityEngine;

public delegate void TimerCallBack();
public delegate void TimerCallBack1(object arg1);
public delegate void UpdatePerFrame(float deltaTime);
