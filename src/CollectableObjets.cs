using UnityEngine;

// Marks the level child whose children are the coins and energy pickups.
public class CollectableObjets : MonoBehaviour
{
}
