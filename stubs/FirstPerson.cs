// Stand-in for the first-person framework: the player's events, input, camera, controller and damage,
// doing just what the game's scripts count on.
using System;
using System.Collections.Generic;
using CnControls;
using UnityEngine;

public class vp_Value<V>
{
	public Func<V> Get;
	public Action<V> Set;
}

public class vp_Attempt<V>
{
	public Func<V, bool> TryStart;
}

public class vp_FPPlayerEventHandler : MonoBehaviour
{
	readonly List<object> listeners = new List<object>();
	int weapon;

	/// <summary>Set true stops game time, false starts it; reads true while time stands still.</summary>
	public readonly vp_Value<bool> Pause = new vp_Value<bool>();
	public readonly vp_Value<int> CurrentWeaponIndex = new vp_Value<int>();
	public readonly vp_Attempt<int> SetWeapon = new vp_Attempt<int>();

	public vp_FPPlayerEventHandler()
	{
		Pause.Get = () => Time.timeScale == 0f;
		Pause.Set = paused => Time.timeScale = paused ? 0f : 1f;
		CurrentWeaponIndex.Get = () => weapon;
		CurrentWeaponIndex.Set = index => weapon = index;
		SetWeapon.TryStart = index =>
		{
			weapon = index;
			Engine.Report(name + " weapon " + index);
			return true;
		};
	}

	public void Register(object target) => listeners.Add(target);

	public void Unregister(object target) => listeners.Remove(target);
}

/// <summary>While enabled, walks the player by "Horizontal"/"Vertical" (faster while "Run" is held) and turns the
/// camera by "Mouse X"/"Mouse Y" times MouseLookSensitivity.</summary>
public class vp_FPInput : MonoBehaviour
{
	public Vector2 MouseLookSensitivity = new Vector2(0.3f, 0.3f);
	public float WalkSpeed = 3f;
	public float RunSpeed = 6f;

	void Update()
	{
		var cam = GetComponentInChildren<vp_FPCamera>().transform;
		float dx = CnInputManager.GetAxis("Mouse X") * MouseLookSensitivity.x, dy = CnInputManager.GetAxis("Mouse Y") * MouseLookSensitivity.y;
		var look = cam.eulerAngles;
		if (dx != 0f || dy != 0f)
		{
			look = new Vector3(look.x - dy, look.y + dx, 0f);
			cam.eulerAngles = look;
		}
		var step = Quaternion.Euler(0f, look.y, 0f) * new Vector3(CnInputManager.GetAxis("Horizontal"), 0f, CnInputManager.GetAxis("Vertical"));
		transform.position += step * ((CnInputManager.GetButton("Run") ? RunSpeed : WalkSpeed) * Time.deltaTime);
	}
}

public class vp_FPCamera : MonoBehaviour
{
	public float ShakeSpeed;
	public Vector3 ShakeAmplitude;

	public Transform Transform => transform;

	/// <summary>Sets the view's world rotation.</summary>
	public void SetRotation(Vector3 eulerAngles, bool nonPhysicsSnap = true, bool force = false) => transform.eulerAngles = eulerAngles;
}

public class vp_FPController : MonoBehaviour
{
	public void SetPosition(Vector3 position) => transform.position = position;
}

public class vp_FPPlayerDamageHandler : MonoBehaviour
{
	public bool Dead;

	/// <summary>Marks the player dead and stops its input.</summary>
	public void Die()
	{
		Dead = true;
		GetComponent<vp_FPInput>().enabled = false;
		Engine.Report(name + " dies");
	}
}
