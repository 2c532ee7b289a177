/*
 * Takes 7 health from playerObject when this bullet hits an object tagged Player.
 */
using UnityEngine;

public class MIniTanksBulletCollision : MonoBehaviour {
	

	
	public PlayerProperties playerObject;
	
	 public void OnCollisionEnter(Collision other)
		{

				if(other.gameObject.tag=="Player")
				playerObject.playerHealth = playerObject.playerHealth-7f;
		}
}
