using UnityEngine;

// Marks the music source that stays on when the scene freezes.
public class Soundtracks : MonoBehaviour
{
}
