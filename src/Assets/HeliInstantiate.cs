/*
 * Keeps one enemy helicopter in play. Each frame it clones heliPrefab at this object's position
 * whenever none is active, then passes the player and the helicopter to
 * RotatetowardsTarget.rotateTowardPoint. It sets the shared isRotateTowardsPlayer flag once within
 * attackDistance, and until then moves the helicopter forward at speed.
 */
using UnityEngine;

public class HeliInstantiate : MonoBehaviour {

	public GameObject heliPrefab;
	public GameObject player;
	public float attackDistance = 150;
	public float speed = 30;
	public static bool isRotateTowardsPlayer;
	GameObject heli;

	void Update ()
		{
			if(!heli || !heli.activeSelf)
			heli = Instantiate(heliPrefab, transform.position, transform.rotation);

			RotatetowardsTarget.rotateTowardPoint(player, heli);
			isRotateTowardsPlayer = (player.transform.position - heli.transform.position).magnitude <= attackDistance;
			if(!isRotateTowardsPlayer)
			heli.transform.position += heli.transform.forward * speed * Time.deltaTime;
		}
}
