/*
 * Runs a timed attack on the player. A countdown drawn randomly between timerMin and timerMax
 * drops each frame, at a rate set by evilnessaLevel, unless Drink(true) has paused it. At zero the
 * attacker is shown, unparented and turned toward the player, input is disabled, and a
 * three-second game-over countdown starts. ScrimOff resets all of this and rearms the timer, and
 * PlusTine restores the game-over countdown. If that countdown reaches zero, GameOver plays the
 * attack, kills the player and freezes time.
 */
using UnityEngine;
using System.Collections;

public class EvilnessaAI : MonoBehaviour {

	public GameObject evilnessaGO;

	public AudioClip scrimDead;
	public AudioSource scrimDeadSource;

	public Animator animEv;

	public GameObject gameOverGO;
	public Animator animGameOver;

	public GameObject buttonPause;
	public GameObject buttonCloseEyes;

	public UnityStandardAssets.ImageEffects.NoiseAndScratches ns;
	public UnityStandardAssets.ImageEffects.BlurOptimized blur;

	public int evilnessaLevel;

	public float timer;
	public float timerMin = 120f;
	public float timerMax = 180f;
	float timerGameOver;

	GameObject player;

	bool gameOver;
	bool attacking;

	vp_FPInput input;
	vp_FPCamera cam;

	vp_FPPlayerDamageHandler damage;

	bool scrimStarted;

	bool drink;

	public void Drink(bool drink){
		this.drink = drink;
	}

	void Awake () {
		player = this.gameObject;
		cam = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<vp_FPCamera> ();
		input = GetComponent<vp_FPInput> ();
		damage = GetComponent<vp_FPPlayerDamageHandler> ();
	}

	void Start () {
		drink = false;
		attacking = false;
		scrimStarted = false;
		timer = Random.Range(timerMin, timerMax);
		timerGameOver = 3f;
	}

	public void PlusTine(){
		timerGameOver = 3f;
	}

	IEnumerator ScrimOn(){
		// The zero-second wait defers this setup to a later frame.
		yield return new WaitForSeconds (0f);

		buttonPause.SetActive (false);
		buttonCloseEyes.SetActive (true);

		ns.enabled = true;
		input.enabled = false;

		cam.ShakeSpeed = 20f;
		cam.ShakeAmplitude = new Vector3 (10f, 10f, 0f);

		evilnessaGO.SetActive (true);
		evilnessaGO.transform.SetParent (null);
	}

	public void SetLevel(int lvl){
		evilnessaLevel = lvl;
	}

	public void ScrimOff(){
		buttonPause.SetActive (true);
		buttonCloseEyes.SetActive (false);

		attacking = false;
		scrimStarted = false;
		timerGameOver = 3f;

		ns.enabled = false;

		evilnessaGO.SetActive (false);
		evilnessaGO.transform.SetParent (transform);
		// Parks the attacker 2.5 units in front of the player, turned around.
		evilnessaGO.transform.localPosition = new Vector3 (0f, 0f, 2.5f);
		evilnessaGO.transform.localEulerAngles = new Vector3 (0f, 180f, 0f);

		timer = Random.Range(timerMin, timerMax);

		cam.ShakeSpeed = 0f;

		input.enabled = true;
	}

	IEnumerator GameOver(){
		
		scrimDeadSource.clip = scrimDead;
		scrimDeadSource.Play ();

		gameOver = true;
		Debug.Log ("GameOver");

		                            
		animEv.SetTrigger ("Attack");
		buttonCloseEyes.SetActive (false);
		yield return new WaitForSeconds (2f);

		damage.Die ();

		yield return new WaitForSeconds (1f);

		blur.enabled = true;

		gameOverGO.SetActive (true);

		animGameOver.SetTrigger ("GameOver");

		// Freezes scaled time, so any later scaled waits would also stall.
		Time.timeScale = 0f;
	}

	void Update () {


		// Level 1 counts down twice as fast, so a 120 s timer lasts 60 s; levels other than 0 and
		// 1 leave the timer unchanged.
		if (!drink) {
			if (evilnessaLevel == 1) {
				timer -= Time.deltaTime * 2f;
			} else if (evilnessaLevel == 0) {
				timer -= Time.deltaTime * 1f;
			}
		}	

		if (timer <= 0f) {
			evilnessaGO.transform.LookAt (transform);
			attacking = true;

			// scrimStarted makes the setup and camera snap run once per attack, while LookAt runs
			// every frame.
			if (!scrimStarted) {
				StartCoroutine (ScrimOn ());
				// Points the camera at the attacker by using its facing toward the player, turned
				// 180 degrees on y.
				cam.SetRotation (evilnessaGO.transform.eulerAngles - new Vector3 (0f, 180f, 0f));
				scrimStarted = true;
			}
		}

		if (attacking) {
			timerGameOver -= Time.deltaTime;
		}

		// gameOver makes GameOver start only once.
		if (timerGameOver <= 0f && !gameOver) {
			StartCoroutine (GameOver ());
		}
	}
}
