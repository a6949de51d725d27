// Stand-in for the car-controller asset: the game only turns it off when a level ends.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
}
