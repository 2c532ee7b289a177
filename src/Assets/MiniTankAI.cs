/*
 * Aims a tank turret at the PlayerSpawn object and fires bursts of short-lived bullets from
 * bulletPosition: at most one shot every 0.2 s, 15 shots per burst, then a pause of up to 3 s.
 * Update does the aiming and calls BulletFire on every unpaused frame, and the timers in
 * BulletFire decide whether a shot leaves.
 */
using UnityEngine;

public class MiniTankAI : MonoBehaviour {

	public Transform bullet;
	public Transform bulletPosition;
	public AudioClip enemyAudio;
	
	private float nextFire;
    private float fireRate = 0.2f;
    private float bulletSpeed = 70f;
	private int stopMiniTankFireing;
	private int countBullets;
	private bool isMachineFire;
	
	public PlayerRotation SPlayerRotation;
	
	
	void Update ()
		{
				if(!SPlayerRotation.isPause)
				{	
						if(isMachineFire && GetComponent<AudioSource>().isPlaying==false && PlayerPrefs.GetString("SoundOn") == "True")
						{
							GetComponent<AudioSource>().clip=enemyAudio;
							GetComponent<AudioSource>().Play();
							isMachineFire = true;
						}

						if(GameObject.Find("PlayerSpawn")==null)
						return;
					
						Vector3 targetPos = GameObject.Find("PlayerSpawn").transform.position;
						Vector3 lookRotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(transform.position - targetPos), 2 * Time.deltaTime).eulerAngles;
						// Only the yaw follows the target. Pitch is fixed at 270 and roll at 0,
						// which turns the local up axis used for bullet velocity horizontal,
						// pointing back along the yaw direction and so toward the player.
						lookRotation.x = 270;
						lookRotation.z = 0;
						transform.rotation = Quaternion.Euler(lookRotation);

						
						
							if(Time.time<=stopMiniTankFireing)
							{
								return;
							}
							
						Invoke ("BulletFire", 0);
				}
		}

public void BulletFire()
{
	
						if (Time.time > nextFire)
					    {
											isMachineFire = true;
											Transform clone;
											
											clone = Instantiate (this.bullet, bulletPosition.position, bulletPosition.rotation);
											
											clone.GetComponent<Rigidbody>().velocity = transform.TransformDirection(new Vector3(0, bulletSpeed, 0));
											Physics.IgnoreCollision(clone.GetComponent<Collider>(), GetComponent<Collider>(),true);
											
											// At speed 70 a bullet lives 0.5 s, which is about 35
											// units of travel.
											Destroy (clone.gameObject, 0.5f);
											
											nextFire = Time.time + fireRate;
											
											countBullets = countBullets+1;
											if(countBullets>14)
											{
												countBullets = 0;
												// The cast truncates, so the pause lasts 2 to 3 s:
												// at Time.time 10.7, firing resumes once Time.time
												// passes 13.
												stopMiniTankFireing = (int)(3+Time.time);
												isMachineFire = false;
									
											}
					    }
}
}
