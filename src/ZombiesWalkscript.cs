/*
 * Drives one zombie per frame, and nothing runs while GAMEStates.ispauseActive is set. The zombie
 * walks along -x and casts a short forward ray. A "bar" hit makes it attack and later crawl, a
 * "bar2" hit makes it stand, and a civilian hit starts a grab. Animation changes by swapping whole
 * RuntimeAnimatorControllers. Other scripts set dead and hited through isdead and ishit. Thirty
 * frames after death the zombie resets its state, revives through Status and moves back 700 units
 * to walk again.
 */
using UnityEngine;

public class ZombiesWalkscript : MonoBehaviour {

		public RuntimeAnimatorController attack;
		public RuntimeAnimatorController prone;
		public RuntimeAnimatorController deadan;
		public RuntimeAnimatorController hitedan;
		public RuntimeAnimatorController crawlingdead;
		public RuntimeAnimatorController crawlinghiter;
		public RuntimeAnimatorController walkan;
		public RuntimeAnimatorController stand;
		public RuntimeAnimatorController lastani;

		private GameObject civi;
		int attackTimer;

		int barTwoHits;
		public bool isd;
		Ray ray;
		RaycastHit hit;
		private Animator anim;
		public bool iscrawling;
		public bool dead;
		public bool hited;
		public int i;
		public int j;
		int reactionLock;
		public int kilcount;

	
		void Start () {
				// Every branch in Update swaps this Animator's controller, so Start must run
				// first.
				anim=transform.GetComponent<Animator>();
				
		}


		void Update () {
				// attackTimer counts frames after grabbing a civilian; at frame 20 the player loses
				// 3000 health and the civilian turns into a ragdoll removed after 3 seconds.
				if(attackTimer>0 && !GAMEStates.ispauseActive){
						attackTimer++;
						if(attackTimer==20){
								PlayerHealthScript.playerhealth-=3000;
								attackTimer=0;
								anim.runtimeAnimatorController=walkan;
								isd=false;
								// The civilian's Animator and collider are disabled first, so the
								// ray cannot grab it again while its ragdoll remains.
								civi.GetComponent<Animator>().enabled=false;
								civi.GetComponent<BoxCollider>().enabled=false;
								civi.transform.FindChild("meshbody").gameObject.SetActive(false);
								civi.transform.FindChild("Hips").gameObject.SetActive(false);
								civi.transform.FindChild("ragdoll").gameObject.SetActive(true);
								Destroy(civi,3);
						}
				}			

				if(!GAMEStates.ispauseActive){
						// kilcount is set to 1 when death is handled and counts unpaused frames.
						// At 30, about half a second at 60 fps, every flag and counter returns to
						// its starting value.
						if(kilcount>0){
								kilcount++;
								if(kilcount==30){
										kilcount=0;
										dead=false;
										hited=false;
										i=0;
										j=0;
										isd=false;
										anim.runtimeAnimatorController=walkan;
										reactionLock=0;
										barTwoHits=0;
										iscrawling=false;
										transform.GetComponent<CharacterMotor>().enabled=true;
										transform.GetComponent<Status>().revive();
										// Moving 700 units along +x, against the zombie's walking
										// direction of -x, sends it back to walk in again.
										transform.position=new Vector3(transform.position.x+700,transform.position.y,transform.position.z);
								}
						}
						// Subtracting (0,-6,0) raises the ray origin 6 units above the pivot, and
						// the ray reaches only 5 units forward.
						if(Physics.Raycast(transform.position-new Vector3(0,-6,0),transform.forward,out hit,5)){
								if(hit.collider.name=="bar"){
										// i counts frames in which a bar is seen. Only the value 1
										// triggers the attack below, which sets it to 2, so later
										// hits count past it without re-triggering.
										i++;
								}
								if(hit.collider.name=="bar2"){
										barTwoHits++;
								}
								// attackTimer==0 allows one grab at a time, and !dead stops grabs
								// after death.
								if(hit.collider.tag=="civilian" && attackTimer==0 && !dead){
										isd=true;
										anim.runtimeAnimatorController=attack;
										civi=hit.collider.gameObject;
										attackTimer=1;
								}
						}
						Debug.DrawLine(transform.position-new Vector3(0,-6,0),transform.position+new Vector3(-5,6,0),Color.red);
						
						// The first bar2 hit stops crawling and stands up; barTwoHits moves to 2
						// so this runs once.
						if(barTwoHits==1){
								barTwoHits=2;
								i=0;
								iscrawling=false;
								anim.runtimeAnimatorController=stand;
						}
						if(i==1){
								i=2;
								isd=true;
								anim.runtimeAnimatorController=attack;
								// j then counts unpaused frames while the zombie is neither hit
								// nor dead. At 200, about 3.3 s at 60 fps, the zombie goes prone
								// and crawls.
								j++;
						}

						if(j>0 && !dead && !hited){
								j++;
								if(j==200){
										j=0;
										iscrawling=true;
										transform.GetComponent<CharacterMotor>().enabled=false;
										anim.runtimeAnimatorController=prone;
										// A y angle of 270 makes local forward point along world
										// -x, so the crawl Translate below keeps the walking
										// direction.
										transform.localEulerAngles=new Vector3(0,270,0);
								}
						}
						if(!isd){
								if(!dead){
										if(!hited){
												// Move takes a per-frame step not scaled by
												// deltaTime, so the walk covers 0.4 units per frame,
												// for example 24 units per second at 60 fps.
												transform.GetComponent<CharacterController>().Move(new Vector3(-0.4f,0,0));


										}
								}
						}

						if(iscrawling){
								if(!dead){

										if(!hited){
												transform.Translate(0,0,0.1f);
										}
								}
						}
						if(anim.runtimeAnimatorController==attack){
								// While the attack controller is active, player health also drops
								// by 1 every unpaused frame, on top of the 3000 taken at a grab.
								PlayerHealthScript.playerhealth--;
						}

						// The animator state tags end reactions. "stand" restores the controller
						// saved in lastani and unlocks hit handling, and "sta" returns the zombie
						// to walking with its motor on.
						if(anim.GetCurrentAnimatorStateInfo(0).IsTag("stand")){



								anim.runtimeAnimatorController=lastani;
								hited=false;
								reactionLock=0;
						}
						if(anim.GetCurrentAnimatorStateInfo(0).IsTag("sta")){
								isd=false;
								anim.runtimeAnimatorController=walkan;
								transform.GetComponent<CharacterMotor>().enabled=true;
						}
						if(dead){
								// reactionLock makes death and hit handling run once; it is cleared
								// when a hit ends or the zombie is recycled.
								if(reactionLock==0){
										reactionLock=1;
										attackTimer=0;
										kilcount=1;
										// lastani keeps the controller active before death, so a
										// prone zombie gets the crawling death instead of the
										// standing one.
										lastani=anim.runtimeAnimatorController;
										if(lastani==prone){
												anim.runtimeAnimatorController=crawlingdead;
										}
										else{
												anim.runtimeAnimatorController=deadan;
										}
										audio.Play();
								}
						}

						
						if(hited){
								// reactionLock is shared with the death branch, so a hit that
								// arrives after death is ignored until the zombie is recycled.
								if(reactionLock==0){
										reactionLock=1;
										lastani=anim.runtimeAnimatorController;
										if(lastani==prone){
												anim.runtimeAnimatorController=crawlinghiter;
										}
										else{
												anim.runtimeAnimatorController=hitedan;
										}
										
								}
						}



				}
		}

		/// <summary>
		/// isdead and ishit only set flags; the reaction happens in the next unpaused Update.
		/// </summary>
		public void isdead(bool value){
				dead=value;


		}
		public void ishit(bool value){

				hited=value;
		}
		
}
