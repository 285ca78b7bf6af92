/*
 * Runs pause, failure and the score display for one scene. Update applies the static ispauseActive
 * flag to Time.timeScale and the audio volume. While the game is running, it also shows the
 * civilian warning, calls isfailed and refreshes the score texts. ispause and isfailed swap UI
 * objects and disable the player's FPSInputController. resetvalue restores the statics before a
 * scene load. ZombiesWalkscript reads ispauseActive to freeze its own frame counters.
 */
using UnityEngine;

/// <summary>
/// Holds the shared run state in statics: pause flag, score and civiliansKilled, where 1 shows a
/// warning and above 1 ends the run.
/// </summary>
public class GAMEStates : MonoBehaviour {

		public GameObject failed;
		public GameObject pause;
		public GameObject butttons;
		public GameObject loading;
		public GameObject player;
		int high;

		int warningFrames;

		public static bool ispauseActive;



		public static int score;
		public static int civiliansKilled;

		public TextMesh bs;
		public TextMesh sc;
		public GameObject warning;
		void Start () {



				// GetInt returns 0 when "hs" has never been saved, so the first run shows a best
				// score of 0.
				high=PlayerPrefs.GetInt("hs");
				bs.text=high.ToString();
				
		}


		void Update () {



				if(ispauseActive){
						// A timeScale of 0 stops motion scaled by deltaTime, but Update keeps
						// running, so frame counters elsewhere must check ispauseActive
						// themselves.
						Time.timeScale=0;
						AudioListener.volume=0;
				}

				else{

						AudioListener.volume=1;
						
						Time.timeScale=1;

						// warningFrames counts frames after the warning appears; it hides at frame 15
						// and stops counting at 20, so it fires once per scene.
						if(warningFrames>0 && warningFrames<20){
								warningFrames++;
								if(warningFrames==15){
										warning.SetActive(false);
								}
						}
						if(civiliansKilled==1 && warningFrames==0){
								warningFrames=1;
								warning.SetActive(true);
						}

						// isfailed sets ispauseActive, so the next frame takes the paused branch
						// and this call is not repeated.
						if(civiliansKilled>1){
								isfailed();
						}
						// The best-score text follows the live score once the score passes high.
						// high itself is not raised here, and only isfailed saves a new best.
						if(high<score){
								bs.text=score.ToString();
						}
						sc.text=score.ToString();
				}
				// Escape toggles the pause based on whether the in-game buttons are visible.
				if(Input.GetKeyDown(KeyCode.Escape)){
						if(butttons.activeSelf){
								ispause(true);
						}
						else{
								ispause(false);
						}
				}


		}
		public void ispause(bool paused){
				if(paused){
						butttons.SetActive(false);
						pause.SetActive(true);
						ispauseActive=true;
						player.GetComponent<GunHanddle>().Ongamecomplete();
						player.GetComponent<FPSInputController>().enabled=false;
				}
				else{
						
						butttons.SetActive(true);
						pause.SetActive(false);
						ispauseActive=false;
						player.GetComponent<FPSInputController>().enabled=true;
				}
				

		}

		public void isfailed(){
				// The best score is written to PlayerPrefs only here, and only when the stored
				// value is beaten.
				if(PlayerPrefs.GetInt("hs")<score){
						PlayerPrefs.SetInt("hs",score);
						
				}
				butttons.SetActive(false);
				// Setting the pause flag reuses the paused path in Update, which freezes time and
				// mutes audio behind the failed screen.
				ispauseActive=true;
				failed.SetActive(true);
				player.GetComponent<GunHanddle>().Ongamecomplete();
				player.GetComponent<FPSInputController>().enabled=false;

		}

		public void resetvalue(){
				ispauseActive=false;
				loading.SetActive(true);
				civiliansKilled=0;
				score=0;
				// 40000 matches PlayerHealthScript's starting value, which its bar shows as full
				// (40000/400 = 100, then scale 1).
				PlayerHealthScript.playerhealth=40000;
		}


}
