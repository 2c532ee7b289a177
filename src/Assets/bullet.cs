/*
 * Whatever the tag of the hit object, a collision hides that object and the bq object, then spawns
 * an explosion that is destroyed after 3 seconds.
 */
using UnityEngine;

public class bullet : MonoBehaviour {
	


		public Transform bq;
		public GameObject prefebExplosion;
	
		public void Update()
			{
			}
			
		public void OnCollisionEnter(Collision collision)
		{
					if(collision.gameObject.tag=="Container")
					{		
							collision.gameObject.SetActive(false);
							bq.gameObject.SetActive(false);
							
							GameObject explo =Instantiate(prefebExplosion, transform.position,transform.rotation);
							Destroy(explo,3);
											
					}
					else
					{
							collision.gameObject.SetActive(false);
							bq.gameObject.SetActive(false);
													
							GameObject explo =Instantiate(prefebExplosion, transform.position,transform.rotation);
							Destroy(explo,3);
					}
		}
}
