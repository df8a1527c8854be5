using UnityEngine;

public class Bullet : MonoBehaviour {

	public Vector3 dir;
	public float speed = 300f;
	public float lifeTime = 2f;
	private float timer;

	public void Run() {

		timer = 0;
	}

	void Update () {

		transform.position += dir * (speed * Time.deltaTime);
		timer += Time.deltaTime;

		// An inactive bullet is free for GMAPool to hand out again.
		if (timer >= lifeTime)
			gameObject.SetActive(false);
	}
}
