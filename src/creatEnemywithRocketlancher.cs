/*
 * Spawns enemy prefabs at fixed transforms on a schedule that counts only unpaused frames. Each
 * slot fills once the frame count passes its threshold, and fills again whenever its enemy is
 * destroyed, because Unity's destroyed objects compare equal to null.
 */
using UnityEngine;

public class creatEnemywithRocketlancher : MonoBehaviour {
private int frames;



public GameObject[] enemyPrefab = new GameObject[8];
 
public Transform[] positions = new Transform[8];
private GameObject[] enemy = new GameObject[8];
void Start () {

}

void Update () {
if(GAMEStates.ispauseActive==false){
frames++;
if(frames>30&&enemy[0]==null){
// Slot 0 keeps the identity rotation, while slots 1 to 5 copy their spawn point's Euler angles.
// Only indices 0 to 5 of the eight-slot arrays are used.
enemy[0] = (GameObject)Instantiate(enemyPrefab[0], positions[0].position, Quaternion.identity);
}

if(frames>70&&enemy[1]==null){
enemy[1] = (GameObject)Instantiate(enemyPrefab[1], positions[1].position, Quaternion.identity);
enemy[1].transform.eulerAngles=positions[1].eulerAngles;
}

if(frames>100&&enemy[2]==null){
enemy[2] = (GameObject)Instantiate(enemyPrefab[2], positions[2].position, Quaternion.identity);
enemy[2].transform.eulerAngles=positions[2].eulerAngles;
}

if(frames>140&&enemy[3]==null){
enemy[3] = (GameObject)Instantiate(enemyPrefab[3], positions[3].position, Quaternion.identity);
enemy[3].transform.eulerAngles=positions[3].eulerAngles;
}

if(frames>170&&enemy[4]==null){
enemy[4] = (GameObject)Instantiate(enemyPrefab[4], positions[4].position, Quaternion.identity);
enemy[4].transform.eulerAngles=positions[4].eulerAngles;
}

if(frames>200&&enemy[5]==null){
enemy[5] = (GameObject)Instantiate(enemyPrefab[5], positions[5].position, Quaternion.identity);
enemy[5].transform.eulerAngles=positions[5].eulerAngles;
}
}
}
}
