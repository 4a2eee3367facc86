/*
 * Each frame, places a legs model behind and below the first-person camera, turns it by the
 * camera's yaw only, and cross-fades its animation to match the player's InputControl movement
 * flags. Start finds the player and camera by scene object name, so both objects must exist when
 * it runs.
 */
using UnityEngine;

public class MyLegs : MonoBehaviour {
		
		public Transform fpsCamera;
		public Transform fpsPlayer;
		public Transform objectWithAnims;
		
		private Transform myTransform;
		private InputControl inputComponent;
		
		public float offsetY = 1.1f;
		public float offsetRear = 10f;
		
		void Start()
		{
			myTransform = transform;
			
			fpsPlayer = GameObject.Find("!!!FPS Player").transform;	
			inputComponent = fpsPlayer.GetComponent<InputControl>();
			fpsCamera = GameObject.Find("!!!FPS Camera").transform;
		}
		
		void Update () {
			
			if(inputComponent != null && fpsCamera != null){					

				myTransform.position = fpsCamera.position - fpsCamera.forward*offsetRear;	
				
				// Only the height is replaced: with the player at y 2 and the default offsetY of
				// 1.1, the legs sit at y 0.9.
				myTransform.position = new Vector3( myTransform.position.x, 
													fpsPlayer.position.y - offsetY, 
													myTransform.position.z);
				
				myTransform.rotation = Quaternion.Euler(new Vector3( 0, fpsCamera.eulerAngles.y, 0));				
				
				// Forward outranks back and strafe, and sprint outranks strafe; moveX beyond ±0.5
				// picks a strafe clip.
				if (inputComponent.forwardHold) { 
					if(inputComponent.sprintHold)						
						objectWithAnims.animation.CrossFade("RunAim");
					else if (inputComponent.moveX > 0.5f)						
						objectWithAnims.animation.CrossFade("StrafeWalkRightAim");
					else if (inputComponent.moveX < -0.5f)						
						objectWithAnims.animation.CrossFade("StrafeWalkLeftAim");
					else						
						objectWithAnims.animation.CrossFade("WalkAim");
				} else if (inputComponent.backHold) {
					objectWithAnims.animation.CrossFade("WalkBackwardsAim");
				} else if (inputComponent.moveX > 0.5f) {
					objectWithAnims.animation.CrossFade("StrafeWalkRightAim");
				} else if (inputComponent.moveX < -0.5f) {				
					objectWithAnims.animation.CrossFade("StrafeWalkLeftAim");
				} 
				else { 					
					objectWithAnims.animation.CrossFade("StandingAim");					
				} 						
			}
		}
	}
