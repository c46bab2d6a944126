// Stand-in of the engine's standard-asset character script (not the asset): EnemyHealth only
// switches it off.
using UnityEngine;

public class ThirdPersonCharacter : MonoBehaviour { }
