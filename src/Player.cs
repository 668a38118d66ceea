/*
 * Moves the player using the public horizontal value, keeps health on the MainScreen
 * GameController, toggles a shield object on random timers, and handles damage and death. Damage
 * flashes the sprite and briefly blocks further hits. Death spends one stored life and reloads the
 * scene two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour {
	public GameObject	deathExplosion;
	private Rigidbody2D rb2D;
	private SpriteRenderer sprite;
	public bool			invulnerable;
	public float		speed;
	public float		horizontal;
	private  GameObject		playerProtect;
	public bool		protectPlayer;
	private float	timeProtectOn;
	public float	tProtectOn;
	private float	timeProtectOff;
	public float	tProtectOff;
	private AudioSource	audioSource;
	public	AudioClip[]	audioClip;
	GameController		gameController;

	bool				aplicarKill;

	private void	Awake() {
		gameController = GameObject.Find("MainScreen").GetComponent<GameController>();
	}
	private void	Start() {
		rb2D = GetComponent<Rigidbody2D>();
		sprite = GetComponent<SpriteRenderer>();
		invulnerable = false;
		playerProtect = GameObject.Find("Player_Protect");
		// Integer Range excludes its upper bound, so the shield stays on for 1 to 29 seconds and
		// off for 1 to 119 seconds. Both durations are drawn once and reused for every cycle.
		timeProtectOn = Random.Range(1, 30);
		timeProtectOff = Random.Range(1, 120);
		audioSource = GetComponent<AudioSource>();
		audioSource.clip = audioClip[Random.Range(0, audioClip.Length)];
		audioSource.Play();
	}
	private void	Update() {
		// Only the counter for the current state advances each frame. When it passes its limit, it
		// resets and flips the state.
		if (protectPlayer == true) {
			tProtectOn += Time.deltaTime;
			if (tProtectOn >= timeProtectOn) {
				tProtectOn = 0;
				protectPlayer = false;
			}
		}
		else {
			tProtectOff += Time.deltaTime;
			if (tProtectOff >= timeProtectOff) {
				tProtectOff = 0;
				protectPlayer = true;
			}	
		}
		if (protectPlayer == true) {
			if (playerProtect != null)
				playerProtect.SetActive(true);
		}
		else {
			if (playerProtect != null)
				playerProtect.SetActive(false);
		}
		if (PlayerPrefs.GetInt("Mute_Sound") == 1)
			audioSource.mute = true;
		else
			audioSource.mute = false;
		
	}
	private void	FixedUpdate() {
		if (gameController.playerHealth > 0) {
			if (horizontal != 0)
				Move(horizontal);
			else
				rb2D.velocity = new Vector2(0, 0);
		}
	}

	public void		Move(float h) {
		rb2D.velocity = new Vector2(h * speed, rb2D.velocity.y);
	}

	public void		Damage(float damageForce) {
		if (invulnerable == false) {
			gameController.playerHealth = gameController.playerHealth - damageForce;
			if (gameController.playerHealth <= 0)
				KillPlayer();
			else
				StartCoroutine(DamagePlayer());
		}
	}
	private IEnumerator		DamagePlayer() {
		invulnerable = true;
		// Each pass shows red, then white, for 0.1 s each. The counter climbs by 0.1 toward 1,
		// giving about ten passes, and Damage is ignored throughout.
		for (float i = 0; i < 1; i += 0.1f) {
			
			sprite.color = Color.red;
			yield return new WaitForSeconds(0.1f);
			sprite.color = Color.white;
			yield return new WaitForSeconds(0.1f);
		}
		invulnerable = false;
	}

	public void 	KillPlayer() {
		// The flag keeps repeated calls from spending more than one life. It resets only when the
		// reloaded scene creates a new Player.
		if (aplicarKill == false) {
			PlayerPrefs.SetInt("Max_Life",	PlayerPrefs.GetInt("Max_Life") - 1);
			aplicarKill = true;
			// Ticks are 100 ns, so adding 12000000000 stores a time 1200 seconds (20 minutes)
			// ahead once no lives remain.
			if (PlayerPrefs.GetInt("Max_Life") < 1)
				PlayerPrefs.SetString("Tempo_Final",	(System.DateTime.Now.Ticks + 12000000000L).ToString());
		}
		gameController.playerHealth = 0;
		sprite.color = Color.red;
		if (deathExplosion != null)
			Instantiate(deathExplosion, transform.position, Quaternion.identity);
		Invoke("ReloadLevel", 2f);
	}
	private void ReloadLevel() {		
		SceneManager.LoadScene(SceneManager.GetActiveScene ().buildIndex);
	}
}
