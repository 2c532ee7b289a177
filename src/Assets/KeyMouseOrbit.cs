/*
 * Orbits a camera around target in LateUpdate, after that frame's Update calls. The left/right
 * flags turn the yaw or let it drift, the scroll wheel and a two-finger pinch set the distance
 * within distanceMin..distanceMax, and pitch stays within yMinLimit..yMaxLimit. Orbiting stops
 * while the static menu.isQuit is set. Start also stores an accelerometer calibration that
 * getAccelerometer applies.
 */
using UnityEngine;


[AddComponentMenu("Camera-Control/Key Mouse Orbit")]

public class SmoothLookAt : MonoBehaviour 
{

		public Transform	target;
		public float		distanceMin		=	10f;
		public float		distanceMax		=	15f;
		public float		distanceInitial		=	12.5f;
		public float		scrollSpeed		=	1f;
		public float		xSpeed			=	250.0f;
		public float		ySpeed			=	120.0f;
		public int			yMinLimit		=	-40;
		public int			yMaxLimit		=	80;

		private float			x							= 0.0f;
		private float			y							= 0.0f;

		private float			distanceCurrent;

		public float startTime;
		
		public Vector2 startPos;

		public bool left,right,upperLeft,upperRight;
	
		 public Matrix4x4 calibrationMatrix;
	// Use this for initialization
		public virtual void Start ()
			{
				calibrateAccelerometer();
				
				var angle		 = transform.eulerAngles;
				x 				 = angle.y;
				y 				 = angle.x;
				distanceCurrent  = distanceInitial;
				// Make the rigid body not change rotation
				if (GetComponent<Rigidbody>())
					GetComponent<Rigidbody>().freezeRotation = true;
			}
			public virtual void Update ()
				{
					
				}
	 
		public virtual void LateUpdate ()
			{
					 
					   if(!menu.isQuit)
						{
							  if (target)
									 {
													// Yaw changes by a fixed amount per frame, not per
													// second: +0.7 with right, -0.7 with left, otherwise
													// a steady -0.3 drift.
													if(right)
													x+=0.7f;
													else if(left)
													x-=0.7f;
													else
													 x -=0.3f;	
										
													distanceCurrent 		-= Input.GetAxis("Mouse ScrollWheel") * scrollSpeed;
											 		
											 
													if(Input.touchCount>1)
													{
															var touchZero = Input.GetTouch(0);
															var touchOne = Input.GetTouch(1);
															// The first magnitude uses the current touch
															// positions and the second subtracts deltaPosition
															// to get last frame's. For example, 200 now and 180
															// before gives (200-180)/2 = 10, so spreading the
															// fingers moves the camera 10 units closer before
															// clamping.
															var prevTouchDeltaMag = (touchZero.position - touchOne.position).magnitude;
															var touchDeltaMag = ((touchZero.position-touchZero.deltaPosition) - (touchOne.position-touchOne.deltaPosition)).magnitude;
															var deltaMagnitudDiff = (prevTouchDeltaMag-touchDeltaMag)/2;
															distanceCurrent = distanceCurrent-deltaMagnitudDiff;
													}
													
										
													distanceCurrent 			= Mathf.Clamp(distanceCurrent, distanceMin, distanceMax);
										
														y 									= ClampAngle(y, yMinLimit, yMaxLimit);
													Quaternion rotation 	= Quaternion.Euler(y, x, 0);

													// Places the camera distanceCurrent units back along
													// the rotated -Z axis from target, so with this
													// rotation it faces the target.
													Vector3 position 		= rotation * new Vector3(0.0f, 0.0f, -distanceCurrent) + target.position;
												
												transform.rotation 		= rotation;
												 transform.position 		= position;
												
										
									 }
							}
					}
			 
			 /// <summary>
			 /// Wraps the angle by 360 once and then clamps it; for example, -370 becomes -10,
			 /// which lies inside -40..80.
			 /// </summary>
			 public static float ClampAngle (float angle, float min, float max)
			 {
					if (angle < -360)
					angle += 360;
					if (angle > 360)
					angle -= 360;
					return Mathf.Clamp (angle, min, max);
			 }
			 
			public virtual void calibrateAccelerometer () 
			{
					var accelerationSnapshot	 	 = Input.acceleration;
					var rotateQuaternion 	 	 = Quaternion.FromToRotation(new Vector3(0.0f, 0.0f, -1.0f), accelerationSnapshot);
					var matrix 			 	 	 	 = Matrix4x4.TRS(Vector3.zero, rotateQuaternion, new Vector3(1.0f, 1.0f, 1.0f));
					// Inverting the rotation that carries (0,0,-1) onto the startup reading makes
					// getAccelerometer map that startup tilt back onto the -Z direction.
					calibrationMatrix 		 = matrix.inverse;
			}
			 
			public virtual  Vector3 getAccelerometer (Vector3 accelerator) 
			{
					return calibrationMatrix.MultiplyVector(accelerator);
			}

}
