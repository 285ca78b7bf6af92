using UnityEngine;

/// <summary>
/// Health of a zombie or civilian. The zombie scripts share the isdead and ishit names, so
/// SendMessage reaches whichever one the zombie carries.
/// </summary>
public class Status : MonoBehaviour {

		public int health=100;
		int fullhealth;

		void Start () {
				fullhealth=health;
		}

		public void ApplyDamage(int damage,Vector3 force,int reaction){
				// Already down: a dead zombie or civilian is not killed twice.
				if(health<=0){
						return;
				}
				health-=damage;
				if(health>0){
						SendMessage("ishit",true);
				}
				else if(tag=="civilian"){
						GAMEStates.civiliansKilled++;
						GetComponent<Animator>().enabled=false;
						GetComponent<BoxCollider>().enabled=false;
						transform.FindChild("meshbody").gameObject.SetActive(false);
						transform.FindChild("Hips").gameObject.SetActive(false);
						transform.FindChild("ragdoll").gameObject.SetActive(true);
						Destroy(gameObject,3);
				}
				else{
						SendMessage("isdead",true);
						GAMEStates.score++;
				}
		}

		// Called when a zombie is reused after its respawn.
		public void revive(){
				health=fullhealth;
		}
}
