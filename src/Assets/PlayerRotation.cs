/*
 * Holds the pause flag; each Escape key press flips it.
 */
using UnityEngine;

public class PlayerRotation : MonoBehaviour {

	public bool isPause;

	void Update ()
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			isPause = !isPause;
		}
}
