using UnityEngine;

public class OrbController : MonoBehaviour {

	public static bool isFire;

	// The helicopter fires at the player while it is turned on them.
	void Update ()
		{
			// Static, so all helicopters share one firing flag.
			isFire = HeliInstantiate.isRotateTowardsPlayer;
		}
}
