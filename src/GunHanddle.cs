using UnityEngine;

/// <summary>
/// The player's guns: one is active at a time, and a shot fires its bullet prefab along the gun's
/// aim. The bullet's own preset drives the action camera.
/// </summary>
public class GunHanddle : MonoBehaviour {

		public GameObject[] guns;
		public GameObject[] bullets;
		public Camera viewcamera;
		int current;
		bool iszoom;

		void Start () {
				for(int k=0;k<guns.Length;k++){
						guns[k].SetActive(k==current);
				}
		}

		public void SwitchGun(){
				guns[current].SetActive(false);
				current=(current+1)%guns.Length;
				guns[current].SetActive(true);
		}

		public void Zoom(){
				iszoom=!iszoom;
				viewcamera.fieldOfView=iszoom?20:60;
		}

		// The pause and failed panels show the plain view.
		public void Ongamecomplete(){
				if(iszoom){
						Zoom();
				}
		}

		public void Fire(){
				Transform gun=guns[current].transform;
				Instantiate(bullets[current],gun.position,gun.rotation);
		}
}
