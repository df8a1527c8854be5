/*
 * Sets the plane's max fuel at start: 120 if the saved tank flag is 1, else 60.
 */
using UnityEngine;

public class FuelTank : MonoBehaviour {

	public AeroplaneController plane;

	// Use this for initialization
	void Start () {

		if (PlayerPrefs.GetInt ("FuelTankEquiped", 0) == 1) {

			plane.m_MaxFuel = 120f;
		} else {

			plane.m_MaxFuel = 60f;
		}
	}
}
