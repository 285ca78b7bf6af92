// Stand-in for Unity's standard character scripts: the game only turns them on and off.
using UnityEngine;

public class FPSInputController : MonoBehaviour {}

public class CharacterMotor : MonoBehaviour {}
