/*
 * Holds only the plane's maximum fuel, a public field other scripts set and read.
 */
using UnityEngine;

public class AeroplaneController : MonoBehaviour {

	public float m_MaxFuel;
}
