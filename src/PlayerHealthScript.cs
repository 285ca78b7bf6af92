/*
 * Shows the shared static playerhealth as a bar by scaling playerlife along x, and calls isfailed
 * on the GAMEStates component of this same GameObject once health reaches zero.
 */
using UnityEngine;

public class PlayerHealthScript : MonoBehaviour {
		public static int playerhealth=40000;
		public int checkplayerhealth;
		public GameObject player;

		public TextMesh health;

		public Transform playerlife;
	
		void Start () {
				
		}
		void Update () {



				// Integer division maps 40000 to 100, and the /100f below turns that into a scale
				// of 1. For example, 20000 gives 50 and an x scale of 0.5.
				checkplayerhealth=playerhealth/400;
				if(checkplayerhealth<0){
						checkplayerhealth=0;
				}
				// The y and z values come from this object's own scale, not from playerlife's.
				playerlife.localScale=new Vector3(checkplayerhealth/100f,transform.localScale.y,transform.localScale.z);

			
				

				if(playerhealth<15){

				}
				
				if(playerhealth<=0){

						// This is called every frame while health stays at or below 0.
						gameObject.GetComponent<GAMEStates>().isfailed();
				}
				
				
		}
}
