/*
 * Counterpart zombie controller that moves along +Z. It casts a forward ray for bar, bar2 and
 * civilian colliders and swaps Animator controllers for attack, prone crawl, hit and death, all
 * paused with GAMEStates. Attacks take health from PlayerHealthScript.playerhealth. isdead and
 * ishit let other code report damage, and after death a 30-frame countdown restores the flags and
 * counters, revives Status and moves the zombie 500 units back along Z.
 */
using UnityEngine;

public class ZombiesWalkscript2 : MonoBehaviour {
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

// The civilian attack timer here also stops while paused.
if(GAMEStates.ispauseActive==false){
if(attackTimer>0){
attackTimer++;
// Starting from 1, the timer reaches 20 on the 19th following frame. The civilian's body is then
// swapped for its ragdoll and destroyed three seconds later.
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
if(kilcount>0){
kilcount++;
// Counts 29 frames after death before the respawn at z minus 500.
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
transform.position= new Vector3(transform.position.x,transform.position.y,transform.position.z-500);
}
}
//gizmo
if(Physics.Raycast(transform.position-new Vector3(0,-6,0),transform.forward,out hit,5)){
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
Debug.DrawLine (transform.position-new Vector3(0,-6,0), transform.position + new Vector3 (0,6,5), Color.red);
// The first bar2 contact sets the stand controller and zeroes i, so a later bar hit can set off
// the attack once more.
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
// From a bar hit, j becomes 2 in the same frame and reaches 200 about 198 unpaused frames later.
// The count does not advance during hit or death, and at 200 the zombie goes prone facing 0
// degrees.
if(j>0&&dead==false&&hited==false){
j=j+1;
if(j==200){
j=0;
iscrawling=true;

transform.GetComponent<CharacterMotor>().enabled=false;
animator.runtimeAnimatorController=prone;
transform.localEulerAngles=new Vector3(0,0,0);
}
}

// Walking stops while attacking, dead or hit. Crawling uses Translate because the CharacterMotor
// was disabled.
if(isd==false&&dead==false&&hited==false){
transform.GetComponent<CharacterController>().Move(new Vector3(0,0,0.4f));
}

if(iscrawling==true&&dead==false&&hited==false){
transform.Translate(0,0,0.1f);
}

if(animator.runtimeAnimatorController==attack){
PlayerHealthScript.playerhealth-=1;
}

// A "stand" tagged state restores the controller saved in lastani and releases reactionLock so the
// next hit can react.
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
// reactionLock makes the death reaction run a single time. It also stops the civilian attack and
// starts the respawn countdown.
if(dead&&reactionLock==0){
reactionLock=1;
attackTimer=0;
kilcount=1;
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
