/*
 * Handles the main menu. Each frame it casts a ray from the main camera through the mouse.
 * Pressing over a collider greys the sprite of the object with that name and plays this object's
 * audio. Releasing over Play, More or Rate restores the colour and performs that action. Press and
 * release are linked only by the collider's name.
 */
using UnityEngine;
using ChartboostSDK;

public class ManuSceneScript : MonoBehaviour {
		RaycastHit hit;

		Ray ray;

		public GameObject load;
		void Start () {
				
		}

		void Update () {
				if(Input.GetKeyDown(KeyCode.Escape)){
						
				}
				ray=Camera.main.ScreenPointToRay (Input.mousePosition);

				if (Physics.Raycast (ray, out hit)) {
						// Actions fire on release, so the cursor must still be over the same
						// button when the mouse is let go.
						if(Input.GetMouseButtonUp(0)){
								if(hit.collider.name=="Play"){
										ButtonSelector(hit.collider.name,false);
										load.SetActive(true);
										Application.LoadLevel("Demo 1");
										AdController.initAdWithSectionId("YOUR_SECTION_ID", AdController.TYPE_DISPLAY);
										AdController.loadAd();
								}
								if(hit.collider.name=="More"){
										ButtonSelector(hit.collider.name,false);
										Chartboost.showMoreApps (CBLocation.Default);
										Chartboost.cacheMoreApps(CBLocation.Default);
								}
								if(hit.collider.name=="Rate"){
										
										ButtonSelector(hit.collider.name,false);
										Application.OpenURL ("market://details?id=com.valdeza.zombiecontractkillerwar");
								}
								
						}
						if(Input.GetMouseButtonDown(0)){
								// Any collider under the cursor is greyed on press, including ones
								// with no release action.
								ButtonSelector(hit.collider.name,true);
								audio.Play();
						
								
						}
				}

		}

		void ButtonSelector(string buttonName,bool pressed){

				// GameObject.Find looks up the object by name, so a button's name must be unique
				// in the scene and its object must carry a SpriteRenderer, or this throws.
				SpriteRenderer sprite=GameObject.Find(buttonName).GetComponent<SpriteRenderer>();
				if(pressed){
						sprite.color=Color.gray;
				}
				else{
						sprite.color=Color.white;
				}

		}
}
