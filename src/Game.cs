/*
 * Resumes time and audio on start; Pause sets time scale to zero and pauses the listener, Unpause
 * restores both.
 */
using UnityEngine;

public class Game : MonoBehaviour {

	void Start () {

        Unpause();
	}
	
	
	void Update () {

	}

    public void Pause()
    {

        Time.timeScale = 0;
        AudioListener.pause = true;
    }

    public void Unpause()
    {

        Time.timeScale = 1;
        AudioListener.pause = false;
    }
}
