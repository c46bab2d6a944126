// Stand-in of the engine's standard-asset AI control script (not the asset): EnemyHealth only
// switches it off.
using UnityEngine;

public class AICharacterControl : MonoBehaviour { }
