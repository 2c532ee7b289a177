/*
 * rotateTowardPoint turns objectPos's forward toward target by at most 2 radians per second, and
 * LookRotation rebuilds the orientation with the default up vector.
 */
using UnityEngine;

public class RotatetowardsTarget : MonoBehaviour {
	
	GameObject target;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {		
	}
	public static void rotateTowardPoint(GameObject target,GameObject objectPos)
	{
		var targetDir = target.transform.position - objectPos.transform.position;
		var step = 2 * Time.deltaTime;
		var newDir = Vector3.RotateTowards(objectPos.transform.forward, targetDir, step,0);
		objectPos.transform.rotation = Quaternion.LookRotation(newDir);
	}
}
