/*
 * Spins a helicopter's rotors and fires its gun: after a start delay, while the heli is turned
 * toward the player, it shows the muzzle flash and fires one reusable bullet object at targetPoint
 * again and again. The static isFire and isWait flags are shared by every instance, so one Fire
 * coroutine in flight holds back firing on all of them.
 */
using UnityEngine;
using System.Collections;

public class AAHeliAI : MonoBehaviour
{
        public GameObject backFan,topfan;
        public float wingsSpeed = 1000;
        public GameObject heliMuzzelFlash;
        public static bool isFire = true;
        public GameObject prefebgunBullet;
        public GameObject gunBullet;
    public static bool isWait;
        public int waitTime;
    public GameObject targetPoint;

        void Start()
        {
                // Wait runs once, waitTime seconds after Start, and only then can Update start
                // firing.
                Invoke("Wait", waitTime);
        }

        void Wait()
        {
                isWait = true;
        }

        public void Update()
        {
                backFan.transform.Rotate(wingsSpeed*Time.deltaTime, 0, 0);
                topfan.transform.Rotate(0, 0, wingsSpeed*Time.deltaTime);

 		
        if(HeliInstantiate.isRotateTowardsPlayer&& isWait)
{
        transform.Find("Gun/muzzleFlash").gameObject.SetActive(true);
		
        if (PlayerPrefs.GetString("SoundOn") == "False")		
        transform.Find("Gun/muzzleFlash/HeliGunSound").gameObject.SetActive(false);		
        
        // Fire clears isFire at its start and sets it again after its 2 second wait, so at most
        // one shot is in flight per 2 seconds.
        if (isFire)
        StartCoroutine(Fire());  
       }
       
       if (!HeliInstantiate.isRotateTowardsPlayer)
{
transform.Find("Gun/muzzleFlash"). gameObject.SetActive(false);	
}
        }

        IEnumerator Fire()
        {
                isFire = false;

                    prefebgunBullet.SetActive(true);
                    Quaternion targetRotation = Quaternion.LookRotation(targetPoint.transform.position - prefebgunBullet.gameObject.transform.position, Vector3.up);
                    prefebgunBullet.transform.rotation = Quaternion.Slerp(prefebgunBullet.transform.rotation, targetRotation, Time.deltaTime * 2);
                    prefebgunBullet.GetComponent<Rigidbody>().AddForce(transform.TransformDirection(Vector3.forward * 50000));

                yield return new WaitForSeconds(2);

                prefebgunBullet.SetActive(false);
                prefebgunBullet.transform.position = heliMuzzelFlash.transform.position + new Vector3(0, 5, 0);
                isFire = true;

        }
}
