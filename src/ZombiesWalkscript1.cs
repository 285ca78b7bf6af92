/*
 * Per-frame zombie controller made of int counters and bools, frozen while GAMEStates reports a
 * pause. It walks the zombie along -Z and casts a ray ahead to react to bar, bar2 and civilian
 * colliders. It swaps Animator controllers for attack, crawl, hit and death, and drains
 * PlayerHealthScript.playerhealth while attacking. Other code reports damage through isdead and
 * ishit, and a death starts a 30-frame countdown that resets flags and counters and shifts the
 * zombie 500 units along +Z.
 */
using UnityEngine;

public class ZombiesWalkscript1 : MonoBehaviour {
private int attackTimer;
private int barTwoHits;
private GameObject civi;
public bool isd;
public bool iscrawling;
public int i;
public int j;
private int reactionLock;
public int kilcount;


public RuntimeAnimatorController attack;
public RuntimeAnimatorController prone;
public RuntimeAnimatorController deadan;
public RuntimeAnimatorController hitedan;
public RuntimeAnimatorController crawlingdead;
public RuntimeAnimatorController crawlinghiter;
public RuntimeAnimatorController walkan;
public RuntimeAnimatorController stand;
public RuntimeAnimatorController lastani;

private Ray ray;
private RaycastHit hit;
public bool dead;
public bool hited;
private Animator animator;

void Start () {
animator=transform.GetComponent<Animator>();
}

void Update () {
if(attackTimer>0&&GAMEStates.ispauseActive==false){
// attackTimer is set to 1 when a civilian is reached, so the check for 20 passes on the 19th later
// unpaused frame.
attackTimer++;
if(attackTimer==20){
PlayerHealthScript.playerhealth-=3000;
attackTimer=0;
animator.runtimeAnimatorController=walkan;
isd=false;
civi.GetComponent<Animator>().enabled=false;
civi.GetComponent<BoxCollider>().enabled=false;
civi.transform.FindChild("meshbody").gameObject.SetActive(false);
civi.transform.FindChild("Hips").gameObject.SetActive(false);
civi.transform.FindChild("ragdoll").gameObject.SetActive(true);
Destroy (civi,3);
}
}
// Everything below is frozen while paused, as is the civilian attack timer above.
if(GAMEStates.ispauseActive==false){
if(kilcount>0){
kilcount++;
// kilcount is set to 1 on death and reaches 30 after 29 more frames.
if(kilcount==30){
kilcount=0;
dead=false;
hited=false;
i=0;
j=0;
isd=false;
animator.runtimeAnimatorController=walkan;
reactionLock=0;
barTwoHits=0;
iscrawling=false;
transform.GetComponent<CharacterMotor>().enabled=true;
transform.GetComponent<Status>().revive();
transform.position= new Vector3(transform.position.x,transform.position.y,transform.position.z+500);
}
}
//gizmo
if(Physics.Raycast(transform.position-new Vector3(0,-6,0),transform.forward,out hit,5)){
// i counts frames in which the ray touches "bar". Only the step from 0 to 1 triggers an attack
// below, because i is then set to 2.
if(hit.collider.name=="bar"){
i++;
}
if(hit.collider.name=="bar2"){
barTwoHits++;
}
if(hit.collider.tag=="civilian"&&attackTimer==0&&dead==false){
isd=true;
animator.runtimeAnimatorController=attack;
civi=hit.collider.gameObject;
attackTimer=1;
}
}
Debug.DrawLine (transform.position-new Vector3(0,-6,0), transform.position + new Vector3 (0,6,-5), Color.red);
// The first bar2 frame stands the zombie up and clears i, so a later bar hit can attack again.
// barTwoHits stays at 2 or above until respawn.
if(barTwoHits==1){
barTwoHits=2;
i=0;
iscrawling=false;
animator.runtimeAnimatorController=stand;
}
if(i==1){
i=2;
isd=true;
animator.runtimeAnimatorController=attack;
j=j+1;
}
// If j starts at 0, a bar hit sets it to 1 and this block makes it 2 in the same frame, so the
// prone crawl starts 198 frames later. Hits or death pause the count.
if(j>0&&dead==false&&hited==false){
j=j+1;
if(j==200){
j=0;
iscrawling=true;

transform.GetComponent<CharacterMotor>().enabled=false;
animator.runtimeAnimatorController=prone;
transform.localEulerAngles=new Vector3(0,180,0);
}
}

if(isd==false&&dead==false&&hited==false){
transform.GetComponent<CharacterController>().Move(new Vector3(0,0,-0.4f));
}

if(iscrawling==true&&dead==false&&hited==false){
transform.Translate(0,0,0.1f);
}

// While the attack controller is assigned, health drops by 1 every unpaused frame, on top of the
// 3000 taken when a civilian attack completes.
if(animator.runtimeAnimatorController==attack){
PlayerHealthScript.playerhealth-=1;
}

if(animator.GetCurrentAnimatorStateInfo(0).IsTag("stand")){
animator.runtimeAnimatorController=lastani;
hited=false;
reactionLock=0;
}
if(animator.GetCurrentAnimatorStateInfo(0).IsTag("sta")){
isd=false;

animator.runtimeAnimatorController=walkan;
transform.GetComponent<CharacterMotor>().enabled=true;
}
// reactionLock lets the death or hit reaction run once, until the "stand" tag or a respawn clears
// it. If both flags are set in the same frame, only death runs.
if(dead&&reactionLock==0){
reactionLock=1;
attackTimer=0;
kilcount=1;
// The pre-death controller is saved, and a zombie that was prone plays the crawling death instead.
lastani=animator.runtimeAnimatorController;
if(lastani==prone){
animator.runtimeAnimatorController=crawlingdead;
}
else{
animator.runtimeAnimatorController=deadan;
}
audio.Play();

}
if(hited&&reactionLock==0){
reactionLock=1;

lastani=animator.runtimeAnimatorController;
if(lastani==prone){
animator.runtimeAnimatorController=crawlinghiter;
}
else{
animator.runtimeAnimatorController=hitedan;
}
}
}
}

public void isdead(bool value){
dead=value;
}

public void ishit(bool value){
hited=value;
}
}
