/*
 * Turns the object with touch drags on the left 85% of the screen, in the manner of a mouse-look.
 * Rotation builds up in rotationX/rotationY, is clamped, and is applied on top of the local
 * rotation captured in Start. Nothing turns while the referenced PlayerRotation is paused.
 */
using System;
using UnityEngine;

public class MouseLock : MonoBehaviour 
{
		public RotationAxes axes 						= RotationAxes.MouseXAndY;
		public float sensitivityX 						= 0.5f;
		public float sensitivityY 						= 0.5f;

		public float minimumX 							= -360f;
		public float maximumX 							= 360f;

		public float minimumY 							= -20f;
		public float maximumY 							= 20f;

		public float rotationX							= 0;
		public float rotationY 							= 0;

		public Quaternion originalRotation;
		

		public PlayerRotation SPlayerRotation;
		
		Rect rectRotate;
		public virtual void Awake ()
				{
						// The rect covers the full height and the screen width minus 15%, for
						// example 0..680 px on an 800 px screen; touches outside it are ignored.
						rectRotate = new Rect(0,0,Screen.width-Screen.width*0.15f,Screen.height);		
				}

		public virtual void Update () 
				{
						if(!SPlayerRotation.isPause)
						{

												for (int i = 0; i < Input.touchCount; ++i)
												{
													 
														// Every touch inside the rect adds its own delta, so
														// two fingers dragging together turn the object
														// twice as fast.
														if(rectRotate.Contains(Input.GetTouch(i).position)) 
																if (axes == RotationAxes.MouseXAndY)
																{
																		// With sensitivity 0.5, a 20 px horizontal drag adds
																		// 10 degrees of yaw; pitch is then held within
																		// -20..20 degrees.
																		rotationX 				+= Input.GetTouch (i).deltaPosition.x * sensitivityX;
																		rotationY 				+= Input.GetTouch (i).deltaPosition.y * sensitivityY;

																		rotationX 				 = ClampAngle (rotationX, minimumX, maximumX);
																		rotationY 				 = ClampAngle (rotationY, minimumY, maximumY);

																		Quaternion xQuaternion 	 = Quaternion.AngleAxis (rotationX, Vector3.up);
																		Quaternion yQuaternion 	 = Quaternion.AngleAxis (rotationY, -Vector3.right);

																		// Composing with originalRotation keeps the turn
																		// relative to the pose captured in Start, with yaw
																		// applied before pitch.
																		transform.localRotation  = originalRotation * xQuaternion * yQuaternion;
																}
																else if (axes == RotationAxes.MouseX)
																{
																		rotationX 				+= Input.GetTouch (i).deltaPosition.x * sensitivityX;
																		rotationX 				 = ClampAngle (rotationX, minimumX, maximumX);

																		Quaternion xQuaternion 	 = Quaternion.AngleAxis (rotationX, Vector3.up);
																		transform.localRotation  = originalRotation * xQuaternion;
																}
																else
																{
																		rotationY 				+= Input.GetTouch (i).deltaPosition.y * sensitivityY;
																		rotationY 				 = ClampAngle (rotationY, minimumY, maximumY);

																		// Negating the angle about +X gives the same pitch
																		// direction as the combined branch, which uses
																		// -right.
																		Quaternion yQuaternion 	 = Quaternion.AngleAxis (-rotationY, Vector3.right);
																		transform.localRotation  = originalRotation * yQuaternion;
												}
                }
            }
    }

		public virtual void Start ()
				{
						// Make the rigid body not change rotation
						if (GetComponent<Rigidbody>())
								GetComponent<Rigidbody>().freezeRotation = true;

						// This must be stored before any touch rotation, since every branch
						// multiplies by it.
						originalRotation = transform.localRotation;
				}


		public virtual float ClampAngle (float angle, float min, float max)
			{
			 if (angle < -360f)
				angle 				+= 360f;

			 if (angle > 360f)
				angle 				-= 360f;

			 return Mathf.Clamp (angle, min, max);
			}
}
