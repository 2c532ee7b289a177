/*
 * Spins the two rotor objects every frame at wingsSpeed degrees per second, the back one about X
 * and the top one about Z.
 */
using UnityEngine;

public class HeliMenuWingSpin : MonoBehaviour
{
        public GameObject backFan,topfan;
        public float wingsSpeed = 1000;

        public void Update()
        {
                backFan.transform.Rotate(wingsSpeed*Time.deltaTime, 0, 0);
                topfan.transform.Rotate(0, 0, wingsSpeed*Time.deltaTime);
        }

}
