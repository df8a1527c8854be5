/*
 * Fires bullets from GMAPool at intervals of rof seconds while the shoot flag is set. Each bullet
 * is aimed slightly off the gun's forward direction and spawned five units ahead of the gun. Fire
 * sets the flag and Switch toggles it, and both also start or stop the sound. Update does the
 * timing and resets the timer whenever shooting stops, so the first shot waits a full interval.
 */
using UnityEngine;

public class MachineGun : MonoBehaviour {

	public Bullet bulletPref;
	public bool shoot;
	public int ammo = 1000;
	public float rof;
	private float timer;
	private Bullet bullet;
	public bool unlimitedAmmo = true;
	public AudioSource sound;

	void Update () {
		
		if (shoot)
		{
			timer += Time.deltaTime;
			if (timer >= rof && (unlimitedAmmo || ammo > 0))
			{
				bullet = GMAPool.Create(bulletPref);
				Vector3 dir = transform.forward;

				// Adding up to 0.01 on each axis before normalizing gives a small spread.
				dir += new Vector3(Random.Range(-0.01f, 0.01f), Random.Range(-0.01f, 0.01f), Random.Range(-0.01f, 0.01f));
				dir.Normalize();
				bullet.dir = dir;
				bullet.transform.position = transform.position + (transform.forward * 5);
				bullet.transform.rotation = transform.rotation;
				bullet.transform.Rotate(90f, 0f, 0f);
				bullet.Run();
				timer = 0;
				if(!unlimitedAmmo) ammo--;
			}
		}
		else
			timer = 0;
		
	}

	public void Fire(bool s) {

		shoot = s;

		if(sound != null){

			if(shoot){

				sound.Play();
			} else {

				sound.Stop();
			}

			if(ammo <= 0) {
				
				sound.Stop();
			}
		}
	}

	public void Switch() {

		shoot = !shoot;
		
		if(sound != null){
			
			if(shoot){
				
				sound.Play();
			} else {
				
				sound.Stop();
			}
			
			if(ammo <= 0) {
				
				sound.Stop();
			}
		}
	}

}
