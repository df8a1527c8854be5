/*
 * Keeps the game-over screen hidden until Crash runs. Crash spawns an explosion at the player's
 * position, destroys the player object, shows the game-over screen and increments a saved crash
 * count. TakeOff and Landing increment their own saved counters.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	public GameObject explosionPrefab;
	public GameObject gameOver;
	
	// Use this for initialization
	void Start () {
	
		gameOver.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}


	void Crash() {

		GameObject explosion = Instantiate (explosionPrefab);
		explosion.transform.position = transform.position;
		Destroy(gameObject);

		int crash = PlayerPrefs.GetInt("Crash");
		crash++;
		PlayerPrefs.SetInt("Crash", crash);

		gameOver.SetActive(true);
	}

	void TakeOff() {
		Debug.Log("TakeOff");

		int takeOff = PlayerPrefs.GetInt("TakeOff");
		takeOff++;
		PlayerPrefs.SetInt("TakeOff", takeOff);
	}
	
	void Landing() {
		Debug.Log("Landing");

		int landing = PlayerPrefs.GetInt("Landing");
		landing++;
		PlayerPrefs.SetInt("Landing", landing);
	}
}
