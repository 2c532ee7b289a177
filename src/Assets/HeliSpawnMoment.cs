using UnityEngine;

public class HeliSpawnMoment : MonoBehaviour {
	
	float randomTime;
	public GameObject [] HeliSpawn;
	public int random;
	
	// Use this for initialization
	void Start ()
		{
			// The first move comes 15 seconds after Start, then every 20 seconds.
			randomTime = Time.time + 15;
		}
	
	// Update is called once per frame
	void Update ()
		{
			if(Time.time>randomTime)
			{
				// Integer Range excludes the max, giving 0..2; HeliSpawn needs at least three
				// entries.
				random = Random.Range(0,3) ;
				transform.position=HeliSpawn[random].gameObject.transform.position;
				randomTime = Time.time + 20;	
			}
		}
}
