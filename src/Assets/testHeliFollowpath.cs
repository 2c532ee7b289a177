using UnityEngine;

public class folowHeli : MonoBehaviour {
	
	GameObject targetHeli;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	 void Update ()
		 {
					// The name Unity gives an instantiated copy of an "Apache" prefab. It is
					// looked up every frame, and the first match's pose is copied.
					if(GameObject.Find("Apache(Clone)"))
					{
								targetHeli = GameObject.Find("Apache(Clone)");   
									transform.position = targetHeli.transform.position;
									transform.rotation = targetHeli.transform.rotation;
					}
		 }
		 
}
