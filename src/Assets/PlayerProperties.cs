/*
 * Holds the player's ammo, armor, grenades and health. Start and resetPlayerProperties set the
 * same defaults, 30 ammo and 1000 health.
 */
using UnityEngine;


public class PlayerProperties : MonoBehaviour {
		public PlayerRotation SPlayerRotation;
		public GameObject GunMachine,RL,AKGun;
		public int playerAmmos,playerArmorPower,playerGernadesHave;
		public float playerHealth;
		

		void Update ()
			{
					// Health drains by 0.05 per frame, not per second, while OrbController.isFire
					// is set, which is about 3 health per second at 60 fps.
					if(OrbController.isFire)
					playerHealth-=0.05f;
			}

		 
	 
public virtual void Start ()
				{
									playerAmmos=	30;
									playerArmorPower=	0;
									playerGernadesHave=	0;
									playerHealth=	1000;
				}

public virtual void resetPlayerProperties ()
				{
										playerAmmos=	30;
										playerArmorPower=	0;
										playerGernadesHave=	0;
										playerHealth=	1000;
				}
public virtual void 	savePlayerProperties ()
				{
											print("savePlayerProperties");
				}
}
