/*
 * Delegate types for callbacks with no return value and zero to four generic arguments, plus named
 * signatures for window, per-frame, loading-percent and skill-finish notifications.
 */
using UnityEngine;

public delegate void Callback();

public delegate void Callback<T>(T arg1);

public delegate void Callback<T, U>(T arg1, U arg2);

public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);

public delegate void Callback<T, U, V, Z>(T arg1, U arg2, V arg3, Z arg4);

public delegate void ConfirmWindowCallback();

public delegate void LateUpdatePerFrame(float deltaTime);

public delegate void LoadingWindowSetPercentCallback(float percent);

public delegate void NotifyWindowCallBack();

public delegate void PlaySkillFinish();
