/*
 * Toggles a flashlight by asking the player event handler to switch to weapon 1 for on or 0 for
 * off. A UI icon is updated from the current weapon index. Awake fetches the player before
 * OnEnable registers with it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fonarik : MonoBehaviour {

	vp_FPPlayerEventHandler player;

	public Image imageFonarik;
	public Sprite fonarikON;
	public Sprite fonarikOFF;

	bool fonarikOn;

	void Awake () {
		player = GetComponent<vp_FPPlayerEventHandler> ();
		fonarikOn = false;
	}

	protected void OnEnable () {
		if (player != null)
			player.Register (this);
	}

	protected void OnDisable () {
		if (player != null)
			player.Unregister (this);
	}

	public void SetFonarik(){
		fonarikOn = !fonarikOn;
		if (fonarikOn) {
			player.SetWeapon.TryStart (1);
		} else {
			player.SetWeapon.TryStart (0);
		}
	}

	void Update () {
		// The icon follows the actual weapon rather than fonarikOn. Other indices leave the sprite as it
		// is.
		if (player.CurrentWeaponIndex.Get () == 1) {
			imageFonarik.sprite = fonarikON;
		} else if (player.CurrentWeaponIndex.Get () == 0) {
			imageFonarik.sprite = fonarikOFF;
		}
	}
}
