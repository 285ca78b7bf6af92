/*
 * Moves an object forward at a constant speed while steering it toward target and away from
 * obstacles. When no obstacle is flagged it eases its rotation toward the target. Two forward
 * rays, offset 7 units to each side, flag an obstacle and yaw the object away. Two sideways rays
 * cast from just behind it clear that flag again.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour {

		int range;
		float speed;
		bool isThereAnyThing;

		public GameObject target;

		float rotationSpeed;
		RaycastHit hit;
		void Start () {
				// speed is in units per second and rotationSpeed in degrees per second, because
				// both are scaled by Time.deltaTime below; range is the length of the forward
				// rays.
				range=150;
				speed=10;
				rotationSpeed=60;


		}
		
		void Update () {
				if(isThereAnyThing==false){
						Vector3 direction = target.transform.position-transform.position;
						Quaternion rotation=Quaternion.LookRotation(direction);
						// Slerp with Time.deltaTime as t covers a fraction of the remaining angle
						// each frame, about 1/60 of it at 60 fps, so the turn slows as it nears
						// the target direction.
						transform.rotation=Quaternion.Slerp(transform.rotation,rotation,Time.deltaTime);
				}

				transform.Translate((Vector3.forward*Time.deltaTime*speed));


				// Cleared every frame, so homing resumes once neither forward ray sees anything.
				isThereAnyThing=false;
				if(Physics.Raycast(transform.position+(transform.right*7),transform.forward,out hit,range)){
						isThereAnyThing=true;
						print(hit.collider.name);


						// A positive rotation about up turns clockwise seen from above. Both rays
						// turn the same way, so when both hit in one frame the turn is doubled.
						transform.Rotate(Vector3.up*Time.deltaTime*rotationSpeed);
				}
				if(Physics.Raycast(transform.position-(transform.right*7),transform.forward,out hit,range)){
						isThereAnyThing=true;
						print(hit.collider.name);
						transform.Rotate(Vector3.up*Time.deltaTime*rotationSpeed);
				}
				// Homing also resumes once a sideways ray from 4 units behind hits something within 10
				// units, meaning the obstacle is now alongside.
				if(Physics.Raycast(transform.position-transform.forward*4,transform.right,10)||Physics.Raycast(transform.position-transform.forward*4,-transform.right,10)){
						isThereAnyThing=false;
				}
				// These debug rays are drawn 20 units long, while the casts reach range, which is
				// 150.
				Debug.DrawRay(transform.position+transform.right*7,transform.forward*20,Color.red);
				Debug.DrawRay(transform.position-transform.right*7,transform.forward*20,Color.red);

				Debug.DrawRay(transform.position-transform.forward*4,-transform.right*20,Color.yellow);
				Debug.DrawRay(transform.position-transform.forward*4,transform.right*20,Color.yellow);
		}
}
