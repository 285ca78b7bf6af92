/*
 * Turns clicks on 3D UI colliders into game actions. Each frame it casts a ray from uicam through
 * the mouse position and, on a left-button press, acts on the nearest collider by its GameObject
 * name. The gun controls go to the GunHanddle on this same object, and the pause-menu controls go
 * to the GAMEStates component on the script object. Start must have run first, because it caches
 * GunHanddle.
 */
using UnityEngine;

public class ButtonsRaycasting : MonoBehaviour {
		GunHanddle gunHanddle;
		Ray ray;
		RaycastHit hit;
		public Camera uicam;
		public GameObject script;

		Vector3 s;
		bool is2ndcamra;

		void Start(){
				s=new Vector3(0.1f,0.1f,0);
				// GunHanddle comes from this same GameObject, so this component must sit beside
				// one or the gun buttons throw on click.
				gunHanddle=GetComponent<GunHanddle>();
		}


		void Update(){
				ray=uicam.ScreenPointToRay (Input.mousePosition);

				// Only the nearest collider along the ray is checked, so a button behind another
				// collider cannot be clicked.
				if(Physics.Raycast (ray,out hit)){
						if(Input.GetMouseButtonDown(0)){

								if(hit.collider.name=="gunchange"){

										gunHanddle.SwitchGun();
								}
								if(hit.collider.name=="zoom"){

										gunHanddle.Zoom();
								}
								if(hit.collider.name=="airfire"){

										gunHanddle.Fire();
								}
								if(hit.collider.name=="resume"){
										AdController.initAdWithSectionId("YOUR_SECTION_ID", AdController.TYPE_DISPLAY);
										AdController.loadAd();
										script.GetComponent<GAMEStates>().ispause(false);
								}
								if(hit.collider.name=="restart"){
										AdController.initAdWithSectionId("YOUR_SECTION_ID", AdController.TYPE_DISPLAY);
										AdController.loadAd();
										// resetvalue clears the static score, kill count and
										// health before the reload; static fields keep their
										// values across LoadLevel, so skipping it would carry them
										// into the new run.
										script.GetComponent<GAMEStates>().resetvalue();
										// The current scene is reloaded by its own name, which
										// restarts it in place.
										Application.LoadLevel(Application.loadedLevelName);
								}	
								if(hit.collider.name=="menu"){
										AdController.initAdWithSectionId("YOUR_SECTION_ID", AdController.TYPE_DISPLAY);
										AdController.loadAd();
										script.GetComponent<GAMEStates>().resetvalue();
										Application.LoadLevel("ManuScene");
								}	
								if(hit.collider.name=="pause"){

										script.GetComponent<GAMEStates>().ispause(true);
								}				
								if(Input.GetMouseButtonDown(0) && hit.collider.name!="gunchange"&&hit.collider.name!="zoom"&&hit.collider.name!="updown"&&hit.collider.name!="airfire"&&hit.collider.name!="left"&&hit.collider.name!="right"){
										
								}


						}
				}


		}

}
