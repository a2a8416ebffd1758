/*
 * Declares callback delegate shapes with zero to three arguments, with and without a return value,
 * plus option enums for global and targeted event sending.
 */
using UnityEngine;
using UnityEngine.Events;

public delegate void vp_GlobalCallback();
public delegate void vp_GlobalCallback<T>(T arg1);
public delegate void vp_GlobalCallback<T, U>(T arg1, U arg2);
public delegate void vp_GlobalCallback<T, U, V>(T arg1, U arg2, V arg3);
public delegate R vp_GlobalCallbackReturn<R>();
public delegate R vp_GlobalCallbackReturn<T, R>(T arg1);
public delegate R vp_GlobalCallbackReturn<T, U, R>(T arg1, U arg2);
public delegate R vp_GlobalCallbackReturn<T, U, V, R>(T arg1, U arg2, V arg3);

public enum vp_GlobalEventMode
{
	DONT_REQUIRE_LISTENER, // 0
	REQUIRE_LISTENER // 1
}

public enum vp_TargetEventOptions
{
	/// <summary>
	/// Each value is a separate bit, so options combine with OR, for example RequireReceiver |
	/// IncludeInactive = 6.
	/// </summary>
	DontRequireReceiver = 1,
	RequireReceiver = 1 << 1,
	IncludeInactive = 1 << 2 // send to objects even if they're currently inactive
}
