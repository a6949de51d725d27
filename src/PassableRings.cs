using UnityEngine;

// Marks the level child whose children are the rings.
public class PassableRings : MonoBehaviour
{
}
